// Stand-in for the Graph Maker plugin: a data series that holds its points and colour; its node and link parents stay empty, since nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
	public List<Vector2> pointValues = new List<Vector2>();
	public Color pointColor = Color.white;
	public GameObject nodeParent;
	public GameObject linkParent;

	private void Awake()
	{
		if(nodeParent == null) { nodeParent = WMG_Parts.AddChild(transform, "Nodes"); }
		if(linkParent == null) { linkParent = WMG_Parts.AddChild(transform, "Lines"); }
	}
}
