// Stand-in for the Graph Maker plugin: the legend, node and link parts of a graph (empty holders), and the child objects that hold them.
using UnityEngine;

public class WMG_Legend : MonoBehaviour
{
}

public class WMG_Node : MonoBehaviour
{
}

public class WMG_Link : MonoBehaviour
{
}

internal static class WMG_Parts
{
	internal static GameObject AddChild(Transform _parent, string _name)
	{
		var child = new GameObject(_name);
		child.transform.SetParent(_parent, false);
		return child;
	}
}
