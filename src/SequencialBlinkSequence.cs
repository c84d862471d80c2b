using ValleRia.Actions;

/// <summary>
/// Script that represents a blinking sequence of lights that occur sequentially.
/// </summary>
public class SequencialBlinkSequence : AbstractLightSequence {

    private float m_fadeInDur;
    private float m_delayDur;
    private float m_fadeOutDur;
    private IAction m_sequence;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_fadeInDur">Time for the light to actually fade in. No fade in will occur if 0 or less</param>
    /// <param name="_delayDur">Time to wait between turn on/off or fade in/out.</param>
    /// <param name="_fadeOutDur">Time for the light to actually fade out. No fade in will occur if 0 or less</param>
    public SequencialBlinkSequence(float _fadeInDur, float _delayDur, float _fadeOutDur) {
        m_fadeInDur = _fadeInDur;
        m_delayDur = _delayDur;
        m_fadeOutDur = _fadeOutDur;
    }

    /// <summary>
    /// Constructor with 1 parameter, that doesn't take into account the fade in/out, and is useful when lights should be turned immediately.
    /// </summary>
    /// <param name="_delayDur">Amount of time each light must remain turned on/off in each state.</param>
    public SequencialBlinkSequence(float _delayDur) : this(0, _delayDur, 0) {}

    /// <summary>
    /// Prepare for the execution of the sequence
    /// </summary>
    protected override void Prepare() {
        // Setup the initial state of the lights
        ExecuteOnAll(LightActions.TurnOff);
    }

    /// <summary>
    /// Implements the sequence behind the script.
    /// </summary>
    protected override void RunCustom() {
        var sequencial = new SequencialCompositeAction();
        foreach(var light in GetLights()) {
            // One light at a time: on, wait, off, then the next light, so only one is lit at any
            // moment without fades.
            sequencial.Add(GetTurnOn(light));
            sequencial.Add(new Delay(m_delayDur));
            sequencial.Add(GetTurnOff(light));
        }
        // Listens before Execute so an instant finish still sends the end event.
        FinishOnAction(sequencial);
        m_sequence = sequencial;
        m_sequence.Execute();
    }

    private IAction GetTurnOn(ILightSprite _light) {
        return (m_fadeInDur > 0) ? LightActions.GetFadeInAction(_light, m_fadeInDur) : LightActions.GetTurnOnAction(_light);
    }

    private IAction GetTurnOff(ILightSprite _light) {
        return (m_fadeOutDur > 0) ? LightActions.GetFadeOutAction(_light, m_fadeOutDur) : LightActions.GetTurnOffAction(_light);
    }

    /// <summary>
    /// Aborts only the last composite started; before any run it does nothing.
    /// </summary>
    public override void Stop()
    {
        if(m_sequence != null) {
            m_sequence.Abort();
        }
    }

}
