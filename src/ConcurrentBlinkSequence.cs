using System;
using ValleRia.Actions;

/// <summary>
/// Script that represents a blinking sequence of lights that occur in parallel.
/// </summary>
public class ConcurrentBlinkSequence : AbstractLightSequence {

    /// <summary>
    /// Fade times of 0 or less switch the light instantly instead of fading.
    /// </summary>
    private float m_fadeInDur;
    private float m_delayDur;
    private float m_fadeOutDur;
    private IAction m_sequence;
    private bool m_startOff;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_fadeInDur">Time for the light to actually fade in. No fade in will occur if 0 or less</param>
    /// <param name="_delayDur">Time to wait between turn on/off or fade in/out.</param>
    /// <param name="_fadeOutDur">Time for the light to actually fade out. No fade in will occur if 0 or less</param>
    /// <param name="_startOff">Initial state of each light on the sequence. True to start off.</param>
    public ConcurrentBlinkSequence(float _fadeInDur, float _delayDur, float _fadeOutDur, bool _startOff = true) {
        m_fadeInDur = _fadeInDur;
        // Used twice per light: after the first switch and after the second, so one blink lasts
        // twice this plus the fades.
        m_delayDur = _delayDur;
        m_fadeOutDur = _fadeOutDur;
        m_startOff = _startOff;
    }

    /// <summary>
    /// Constructor with 2 parameters, that don't take into account the fade in/out, and is useful when lights should be turned immediately.
    /// </summary>
    /// <param name="_delayDur">Amount of time each light must remain in the first state before switching to the second.</param>
    /// <param name="_startOff">Initial state of each light on the sequence. True to start off.</param>
    public ConcurrentBlinkSequence(float _delayDur, bool _startOff = true) : this(0f, _delayDur, 0f, _startOff) {}

    /// <summary>
    /// Prepare this wrapper before execution.
    /// </summary>
    protected override void Prepare() {
        // Setup the initial state of the lights
        ExecuteOnAll(m_startOff ? LightActions.TurnOff : LightActions.TurnOn);
    }

    /// <summary>
    /// Implements the sequence behind the script.
    /// </summary>
    protected override void RunCustom() {
        var parallelAction = new ConcurrentCompositeAction();
        foreach(var light in GetLights()) {
            // Each light: first switch, wait, second switch, wait. Example with 0.1, 0.3, 0.1:
            // 0.1+0.3+0.1+0.3 = 0.8 seconds per blink.
            parallelAction.Add(new SequencialCompositeAction(
                GetFirst(light),
                new Delay(m_delayDur),
                GetLast(light),
                new Delay(m_delayDur)));
        }
        // Listens before Execute, so a composite that completes at once still sends the end event.
        FinishOnAction(parallelAction);
        // Kept so Stop can abort the running composite.
        m_sequence = parallelAction;
        m_sequence.Execute();
    }

    private IAction GetFirst(ILightSprite _light) {
        // Lights starting off are turned on first; lights starting on are turned off first.
        return (m_startOff) ? GetTurnOn(_light) : GetTurnOff(_light);
    }

    private IAction GetLast(ILightSprite _light) {
        return (m_startOff) ? GetTurnOff(_light) : GetTurnOn(_light);
    }

    private IAction GetTurnOn(ILightSprite _light) {
        return (m_fadeInDur > 0) ? LightActions.GetFadeInAction(_light, m_fadeInDur) : LightActions.GetTurnOnAction(_light);
    }

    private IAction GetTurnOff(ILightSprite _light) {
        return (m_fadeOutDur > 0) ? LightActions.GetFadeOutAction(_light, m_fadeOutDur) : LightActions.GetTurnOffAction(_light);
    }

    /// <summary>
    /// Does nothing before the first run; it aborts only the last composite started.
    /// </summary>
    public override void Stop()
    {
        if(m_sequence != null) {
            m_sequence.Abort();
        }
    }

    /// <summary>
    /// Human-friendly representation of this sequence.
    /// </summary>
    /// <returns>Friendly string.</returns>
    public override string ToString() {
        return String.Format("[ConcurrentBlinkSequence FadeInDur: {0}, FadeOutDur: {1}, Delay: {2}]", m_fadeInDur, m_fadeOutDur, m_delayDur);
    }
}
