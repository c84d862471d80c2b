// Stand-in for the NGUI widget library: lays its children out in a grid of fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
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
	/// Puts the children in cells from the top left, maxPerLine to a line (0: one line), then moves
	/// the whole block so that the pivot point of the block sits at the grid's origin.
	/// </summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		int perLine = maxPerLine > 0 ? maxPerLine : Mathf.Max(list.Count, 1);
		int lines = (list.Count + perLine - 1) / perLine;
		int along = Mathf.Min(list.Count, perLine);

		float blockWidth = (along - 1) * cellWidth;
		float blockHeight = (lines - 1) * cellHeight;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float shiftX = Mathf.Lerp(0f, blockWidth, po.x);
		float shiftY = Mathf.Lerp(-blockHeight, 0f, po.y);

		for (int i = 0; i < list.Count; ++i)
		{
			int col = i % perLine;
			int row = i / perLine;
			Transform t = list[i];
			t.localPosition = new Vector3(col * cellWidth - shiftX, -row * cellHeight - shiftY, t.localPosition.z);
		}

		if (onReposition != null) onReposition();
	}
}
