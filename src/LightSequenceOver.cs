using ValleRia.Events;

/// <summary>
/// Signals the end of a light sequence (e.g. a loop that just finished).
/// </summary>
public class LightSequenceOver : Event {

    /// <summary>
    /// EVENT_ID used for the registry of Events.
    /// </summary>
    public const string EVENT_ID = "LightSequenceOver";

    /// <summary>
    /// The sequence that finished, kept so listeners can tell which one ended.
    /// </summary>
    private ILightSequence m_seq;

    /// <summary>
    /// Event constructor.
    /// </summary>
    /// <param name="_seq">The Light Sequence that caused this event.</param>
    public LightSequenceOver(ILightSequence _seq) : base(EVENT_ID) {
        m_seq = _seq;
    }

    /// <summary>
    /// Returns the sequence that caused the event.
    /// </summary>
    public ILightSequence Sequence {
        get { return m_seq; }
    }
}
