using System.Collections.Generic;
using System;
using System.Linq;
using ValleRia.Actions;
using ValleRia.Events;

/// <summary>
/// Script that represents a sequence of lights effects.
/// </summary>
public abstract class AbstractLightSequence : EventDispatcher, ILightSequence {

    /// <summary>
    /// Lights are replaced, not merged, on each Run or Clear.
    /// </summary>
    private IList<ILightSprite> m_lights;

    /// <summary>
    /// Constructor.
    /// </summary>
    public AbstractLightSequence() {
        // Starts with an empty list so ExecuteOnAll and GetLights never see null before Run.
        SetLights(new List<ILightSprite>());
    }

    /// <summary>
    /// Sets the lights to be used.
    /// </summary>
    public void SetLights(IList<ILightSprite> _lights) {
        m_lights = _lights;
    }

    /// <summary>
    /// Pass the lights to the script.
    /// </summary>
    /// <param name="_lights">Lights.</param>
    public void Run(IEnumerable<ILightSprite> _lights) {
        // Copies the lights into a new list so later changes to the caller's collection do not
        // affect this run.
        SetLights(_lights.ToList());
        // Prepare runs before RunCustom so lights are in their start state before any action
        // begins.
        Prepare();
        RunCustom();
    }

    public void Clear() {
        // Stops first, then drops the lights; a stopped sequence does not get new lights until
        // Run.
        Stop();
        SetLights(new List<ILightSprite>());
    }

    /// <summary>
    /// Internal method to be called by subclasses.
    /// </summary>
    /// <returns>The lights.</returns>
    protected virtual IList<ILightSprite> GetLights() {
        // Subclasses may override this to feed a different order of lights to RunCustom.
        return m_lights;
    }

    /// <summary>
    /// Apply a method call to all lights
    /// </summary>
    /// <param name="_action">Action.</param>
    protected void ExecuteOnAll(Action<ILightSprite> _action) {
        // Uses the stored list directly, not GetLights, so overrides of GetLights have no effect
        // here.
        foreach(ILightSprite item in m_lights) {
            _action(item);
        }
    }

    /// <summary>
    /// Finish this sequence once the given action completes
    /// </summary>
    /// <param name="_action">Action.</param>
    protected void FinishOnAction(IAction _action) {
        // Listens once, so a single completion of the action gives one Finish and one
        // LightSequenceOver.
        EventReceiver<ActionComplete>.ListenOnce(_action, (ActionComplete ev) => {
            Finish();
        });
    }

    /// <summary>
    /// Implements the specific preparation before running the sequence
    /// </summary>
    protected virtual void Prepare() {}

    /// <summary>
    /// Abstract method that creates the sequence
    /// </summary>
    protected abstract void RunCustom();

    /// <summary>
    /// Stop this sequence
    /// </summary>
    public virtual void Stop() {}

    /// <summary>
    /// Internal method for subclasses to call when they finish.
    /// Move light sequence to a predictable ending state, and broadcast LightSequenceOver.
    /// </summary>
    protected void Finish() {
        // Conclude runs before the event so listeners see the final light state.
        Conclude();
        DispatchEvent(new LightSequenceOver(this));
    }

    /// <summary>
    /// Helper move virtual method.
    /// </summary>
    protected virtual void Conclude() {}

    /// <summary>
    /// Human-friendly representation of this sequence.
    /// </summary>
    /// <returns>Friendly string.</returns>
    public override string ToString() {
        return String.Format("[AbstractLightSequence]");
    }
}
