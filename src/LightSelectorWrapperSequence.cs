using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.Events;


/// <summary>
/// Script that represents a meta-sequence of lights that occur based on a selection criteria.
/// </summary>
public class LightSelectorWrapperSequence : AbstractLightSequence {

    private IList<ILightSequence> m_sequences;
    private IList<Func<int, IList<ILightSprite>, IList<ILightSprite>>> m_lightSelectors;
    private int m_activeSequences;

    /// <summary>
    /// Constructor.
    /// </summary>
    public LightSelectorWrapperSequence(IList<ILightSequence> _sequences, IList<Func<int, IList<ILightSprite>, IList<ILightSprite>>> _lightSelectors) {
        // Copies both lists so later changes by the caller do not change what runs.
        m_sequences = _sequences.ToList();
        m_lightSelectors = _lightSelectors.ToList();
        m_activeSequences = 0;
    }

    /// <summary>
    /// Constructor with 0 arguments.
    /// </summary>
    public LightSelectorWrapperSequence() : this(new List<ILightSequence>(), new List<Func<int, IList<ILightSprite>, IList<ILightSprite>>>()) {}

    /// <summary>
    /// Adds a new sequence to run when all other sequences had their executions finished.
    /// </summary>
    /// <param name="_seq">Sequence to be run.</param>
    /// <param name="_selector">Selector of the lights that will be associated to the sequence.</param>
    public void AddSequence(ILightSequence _seq, Func<int, IList<ILightSprite>, IList<ILightSprite>> _selector) {
        // The selector at the same index picks the lights for this sequence, so both lists must
        // stay the same length.
        m_sequences.Add(_seq);
        m_lightSelectors.Add(_selector);
    }

    /// <summary>
    /// Implements the sequence behind the script.
    /// </summary>
    protected override void RunCustom() {
        // Every sequence starts in this loop, so they run in parallel, each on its selected
        // lights.
        IList<ILightSprite> allLights = GetLights();
        for(int sequenceIndex = 0; sequenceIndex < m_sequences.Count; sequenceIndex++) {
            // Get the lights quenced
            IList<ILightSprite> lightsToFeed = GetLightsBySequence(sequenceIndex, allLights);
            // Gets the sequence and wraps it with the light
            var seq = m_sequences[sequenceIndex];
            // Counted and listened to before Run, so an inner sequence that finishes at once is
            // still counted.
            m_activeSequences++;
            EventReceiver<LightSequenceOver>.ListenOnce(seq, (LightSequenceOver ev) => {
                HandleSequenceOver();
            });
            // Each inner sequence gets its own list from its selector.
            m_sequences[sequenceIndex].Run(lightsToFeed);
        }
    }

    /// <summary>
    /// Finishes when the last running inner sequence ends.
    /// </summary>
    private void HandleSequenceOver() {
        m_activeSequences--;
        // With no sequences added, RunCustom starts nothing and this never runs, so no end event
        // is sent.
        if(m_activeSequences <= 0) {
            Finish();
        }
    }

    /// <summary>
    /// Gets the lights for the sequence at an index.
    /// </summary>
    /// <returns>The lights by sequence.</returns>
    /// <param name="_seqIndex">Sequence index.</param>
    /// <param name="_allLights">Lights.</param>
    protected IList<ILightSprite> GetLightsBySequence(int _seqIndex, IList<ILightSprite> _allLights) {
        // The selector gets its own index and all lights; it returns the lights for that sequence.
        return m_lightSelectors[_seqIndex](_seqIndex, _allLights);
    }

    /// <summary>
    /// Stops this sequence.
    /// </summary>
    public override void Stop() {
        // Stops every inner sequence; the count of running ones is not reset here.
        foreach(var seq in m_sequences) {
            seq.Stop();
        }
    }

}
