// Stand-in for the NGUI widget library: lays its children out in rows and columns sized by their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public int columns = 0;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	/// <summary>
	/// The children to lay out, in sibling order (only the active ones when hideInactive).
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}

	/// <summary>
	/// Puts the children in cells from the top left, columns to a row (0: one row).
	/// A column is as wide as its widest child and a row as high as its highest, plus padding on each side;
	/// a child sits in its cell by cellAlignment. Then the whole block is moved so its pivot point sits at the origin.
	/// </summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		int perRow = columns > 0 ? columns : Mathf.Max(list.Count, 1);
		int rows = (list.Count + perRow - 1) / perRow;
		int cols = Mathf.Min(list.Count, perRow);

		Bounds[] bounds = new Bounds[list.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t);
			b.SetMinMax(Vector3.Scale(b.min, t.localScale), Vector3.Scale(b.max, t.localScale));
			bounds[i] = b;
			colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], b.size.x);
			rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], b.size.y);
		}

		Vector2 align = NGUIMath.GetPivotOffset(cellAlignment);
		float[] colLeft = new float[cols];
		float blockWidth = 0f;
		for (int c = 0; c < cols; ++c)
		{
			colLeft[c] = blockWidth + padding.x;
			blockWidth += colWidth[c] + padding.x * 2f;
		}
		float[] rowTop = new float[rows];
		float blockHeight = 0f;
		for (int r = 0; r < rows; ++r)
		{
			rowTop[r] = -(blockHeight + padding.y);
			blockHeight += rowHeight[r] + padding.y * 2f;
		}

		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float shiftX = Mathf.Lerp(0f, blockWidth, po.x);
		float shiftY = Mathf.Lerp(-blockHeight, 0f, po.y);

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Bounds b = bounds[i];
			int c = i % perRow;
			int r = i / perRow;
			float x = colLeft[c] + (colWidth[c] - b.size.x) * align.x - b.min.x;
			float y = rowTop[r] - (rowHeight[r] - b.size.y) * (1f - align.y) - b.max.y;
			t.localPosition = new Vector3(x - shiftX, y - shiftY, t.localPosition.z);
		}

		if (onReposition != null) onReposition();
	}
}
