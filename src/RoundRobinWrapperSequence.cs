using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Script to wrap a given sequence in a round robin fashion - so when it reaches an edge, it starts from the sequence to the opposite edge.
/// </summary>
public class RoundRobinWrapperSequence : RepeatingLightSequence  {

    /// <summary>
    /// When true, the reversed pass skips both end lights, so the edges do not light twice in a
    /// row.
    /// </summary>
    private bool m_removeDuplicateEdges;

    /// <summary>
    /// Reversed order is built once and then reused on every odd cycle.
    /// </summary>
    private List<ILightSprite> m_reversed;

    public RoundRobinWrapperSequence(ILightSequence _internalSequence, bool _removeDuplicateEdges = true) : this(_internalSequence, -1, _removeDuplicateEdges) {}

    public RoundRobinWrapperSequence(ILightSequence _internalSequence, int _maxCycles, bool _removeDuplicateEdges) :
        base(_internalSequence, _maxCycles) {
        m_removeDuplicateEdges = _removeDuplicateEdges;
    }

    protected override IList<ILightSprite> GetLights() {
        // Even cycles run in the given order; odd cycles run reversed.
        if(Count % 2 == 0)
            return base.GetLights();
        else {
            if(m_reversed == null) {
                // Example: lights A B C D give D C B A, or C B with end removal.
                m_reversed = base.GetLights().Reverse().ToList();
                if(m_removeDuplicateEdges) {
                    // Needs at least two lights when removal is on; fewer makes RemoveAt throw.
                    m_reversed.RemoveAt(0);
                    m_reversed.RemoveAt(m_reversed.Count -1);
                }
            }
            return m_reversed;
        }
    }
}
