using System;
using ValleRia.Actions;
/// <summary>
/// Script that represents an action built for each light and run on all lights in parallel.
/// </summary>
public class LazyConcurrentFixedActionSequence : AbstractLightSequence {

    private Func<ILightSprite, IAction> m_lightAction;
    private IAction m_sequenceAction;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_action">Specific action to apply on each light.</param>
    public LazyConcurrentFixedActionSequence(Func<ILightSprite, IAction> _action) {
        // Called once per light on each run, building a separate action for each.
        m_lightAction = _action;
    }

    /// <summary>
    /// Implements the sequence behind the script.
    /// </summary>
    protected override void RunCustom() {
        var composite = new ConcurrentCompositeAction();
        foreach(var light in GetLights()) {
            // Each light gets its own action, so the lights run their own timers in parallel.
            composite.Add(m_lightAction(light));
        }
        FinishOnAction(composite);
        m_sequenceAction = composite;
        m_sequenceAction.Execute();
    }

    /// <summary>
    /// Stop this sequence.
    /// </summary>
    public override void Stop() {
        if(m_sequenceAction != null) {
            m_sequenceAction.Abort();
        }
    }

}
