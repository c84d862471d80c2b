// Stand-in for the NGUI widget library: widget bounds and pivot math.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Where the pivot sits in a widget's rectangle: x from 0 (left) to 1 (right), y from 0 (bottom) to 1 (top).
	/// </summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>
	/// The box around every active widget at or under content, in relativeTo's space; empty at the origin when there is none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		return CalculateRelativeWidgetBounds(relativeTo, content, false);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		Bounds result = new Bounds(Vector3.zero, Vector3.zero);
		if (relativeTo == null || content == null) return result;
		bool found = false;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			Bounds local = w.CalculateBounds();
			Vector3 min = local.min, max = local.max;
			Vector3[] corners = { new Vector3(min.x, min.y), new Vector3(min.x, max.y), new Vector3(max.x, max.y), new Vector3(max.x, min.y) };
			foreach (Vector3 c in corners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				if (!found) { result = new Bounds(p, Vector3.zero); found = true; }
				else result.Encapsulate(p);
			}
		}
		return result;
	}
}
