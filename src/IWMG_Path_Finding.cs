using System.Collections.Generic;

/// <summary>
/// This interface defines an object that does pathfinding computation between nodes on a graph.
/// </summary>
public interface IWMG_Path_Finding
{
    List<WMG_Link> FindShortestPathBetweenNodes(WMG_Node fromNode, WMG_Node toNode);

    /// <summary>
    /// Only the weighted search takes includeRadii; the unweighted overload has no such flag.
    /// </summary>
    List<WMG_Link> FindShortestPathBetweenNodesWeighted(WMG_Node fromNode, WMG_Node toNode, bool includeRadii);
}
