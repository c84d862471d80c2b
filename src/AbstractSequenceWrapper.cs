using ValleRia.Events;


/// <summary>
/// Script that represents a light sequence that houses another - like the decorator pattern.
/// </summary>
public abstract class AbstractSequenceWrapper : AbstractLightSequence, IEventReceiver {

    private ILightSequence m_internalSequence;
    private bool m_stopped;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_internalSequence">Internal sequence.</param>
    public AbstractSequenceWrapper(ILightSequence _internalSequence) {
        m_internalSequence = _internalSequence;
        // Listens to the inner sequence for its end event, for the whole life of this wrapper.
        m_internalSequence.AddListener(this);
        m_stopped = false;
    }

    /// <summary>
    /// Mark this as not stopped
    /// </summary>
    protected override void Prepare()
    {
        // Run clears the stop flag, so a stopped wrapper can be run again.
        m_stopped = false;
    }

    /// <summary>
    /// Signals this loop as Stopped, so it won't keep running nor play more iterations.
    /// </summary>
    public override void Stop() {
        // Set before stopping the inner sequence, so an end event raised while stopping is
        // ignored.
        m_stopped = true;
        m_internalSequence.Stop();
    }

    /// <summary>
    /// The (other) light sequence trapped inside this wrapper.
    /// </summary>
    /// <value>The internal sequence.</value>
    protected ILightSequence InternalSequence {
        get { return m_internalSequence; }
    }

    /// <summary>
    /// Generic method for when the underlying sequence is over.
    /// </summary>
    protected virtual void HandleInternalSequenceOver() {}

    /// <summary>
    /// Receive events from listeners
    /// </summary>
    /// <param name="_event">incoming event</param>
    public void notify(ValleRia.Events.Event _event) {
        // Only end events count, and only while not stopped; after Stop no further iterations
        // start.
        if(_event.type == LightSequenceOver.EVENT_ID && !m_stopped) {
            HandleInternalSequenceOver();
        }
    }

    /// <summary>
    /// Human-friendly representation of this class.
    /// </summary>
    /// <returns>Friendly string.</returns>
    public override string ToString() {
        // Includes the inner sequence's own string, so nested wrappers print nested.
        return string.Format("[AbstractSequenceWrapper InternalSequence: {0}]", InternalSequence);
    }
}
