// Stand-in for the Graph Maker plugin: an axis graph that holds the settings the code sets; nothing is drawn, so Refresh builds no nodes or lines.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
	public List<string> groups = new List<string>();
	public bool useGroups;
	public int xAxisNumTicks;
	public float yAxisMinValue;
	public float yAxisMaxValue;
	public WMG_Legend legend;
	public GameObject horizontalGridLines;
	public GameObject verticalGridLines;

	private void Awake()
	{
		if(legend == null) { legend = WMG_Parts.AddChild(transform, "Legend").AddComponent<WMG_Legend>(); }
		if(horizontalGridLines == null) { horizontalGridLines = WMG_Parts.AddChild(transform, "HorizontalGridLines"); }
		if(verticalGridLines == null) { verticalGridLines = WMG_Parts.AddChild(transform, "VerticalGridLines"); }
	}

	public void Refresh()
	{
	}
}
