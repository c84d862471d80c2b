using ValleRia.Actions;
/// <summary>
/// Script that represents a fixed action applied once per light, one light after another, since
/// the lights share the one action.
/// </summary>
public class ConcurrentFixedActionSequence : AbstractLightSequence {

    private IAction m_lightAction;
    private IAction m_sequenceAction;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_action">Specific action to apply on each light.</param>
    public ConcurrentFixedActionSequence(IAction _action) {
        // One action instance is shared by all lights, not one per light.
        m_lightAction = _action;
    }

    /// <summary>
    /// Implements the sequence behind the script.
    /// </summary>
    protected override void RunCustom() {
        var composite = new SequencialCompositeAction();
        foreach(var light in GetLights()) {
            // Run the action for each light and reset it after, before the next light runs it
            composite.Add(m_lightAction);
            composite.Add(new DelegateAction(() => { m_lightAction.Reset();}));
        }
        // Listens before Execute so an instant finish is not missed.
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
