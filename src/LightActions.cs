using ValleRia.Actions;
using System;

/// <summary>
/// Need a factory for light actions, because a UI light can't be on a MonoBehaviour object
/// </summary>
public static class LightActions {
    /// <summary>
    /// Returns the static lambda function to turn on.
    /// </summary>
    /// <value>The on.</value>
    public static Action<ILightSprite> TurnOn { get { return new Action<ILightSprite>((ILightSprite light) => {
                // A new delegate is created on every read of this property.
                light.TurnOn();
            }); } }

    /// <summary>
    /// Returns the static lambda function to turn off.
    /// </summary>
    /// <value>The off.</value>
    public static Action<ILightSprite> TurnOff { get { return new Action<ILightSprite>((ILightSprite light) => {
                light.TurnOff();
            }); } }

    /// <summary>
    /// Returns the lambda function to fade in.
    /// </summary>
    /// <returns>The fade in.</returns>
    public static Action<ILightSprite, float> GetFadeIn() {
        return new Action<ILightSprite, float>((ILightSprite light, float dur) => {
            light.FadeIn(dur);
        });
    }

    /// <summary>
    /// Returns the lambda function to fade out.
    /// </summary>
    /// <returns>The fade out.</returns>
    public static Action<ILightSprite, float> GetFadeOut() {
        return new Action<ILightSprite, float>((ILightSprite light, float dur) => {
            light.FadeOut(dur);
        });
    }

    /// <summary>
    /// Returns the lambda function to fade to a given percent.
    /// </summary>
    /// <returns>The fade to.</returns>
    public static Action<ILightSprite, float, float> GetFadeTo() {
        return new Action<ILightSprite, float, float>((ILightSprite light, float percent, float dur) => {
            light.FadeTo(percent, dur);
        });
    }

    /// <summary>
    /// Gets the turn on light action.
    /// </summary>
    /// <returns>The turn on action.</returns>
    /// <param name="_sprite">Sprite to turn on.</param>
    public static IAction GetTurnOnAction(ILightSprite _sprite) {
        // The light is switched when the action executes, not when the action is built.
        return new DelegateAction(() => {
            TurnOn(_sprite);
        });
    }

    /// <summary>
    /// Gets the turn off light action.
    /// </summary>
    /// <returns>The turn off action.</returns>
    /// <param name="_sprite">Sprite to turn off.</param>
    public static IAction GetTurnOffAction(ILightSprite _sprite) {
        return new DelegateAction(() => {
            TurnOff(_sprite);
        });
    }

    /// <summary>
    /// Gets the fade in action.
    /// </summary>
    /// <returns>The fade in action.</returns>
    /// <param name="_sprite">Sprite to fade in.</param>
    /// <param name="_dur">Duration.</param>
    public static IAction GetFadeInAction(ILightSprite _sprite, float _dur) {
        // The delay runs next to the fade, so the action completes after the fade time and not at
        // once.
        return new ConcurrentCompositeAction(new IAction[] {new DelegateAction(() => {
                _sprite.FadeIn(_dur);
            }), new Delay(_dur) });
    }

    /// <summary>
    /// Returns an action to fade out a light.
    /// </summary>
    /// <returns>The fade out action.</returns>
    /// <param name="_sprite">Light to get action for.</param>
    /// <param name="_dur">Duration of action.</param>
    public static IAction GetFadeOutAction(ILightSprite _sprite, float _dur) {
        // Completes after the given duration, which keeps the following steps from starting before
        // the fade ends.
        return new ConcurrentCompositeAction(new IAction[] {new DelegateAction(() => {
                _sprite.FadeOut(_dur);
            }), new Delay(_dur) });
    }

    /// <summary>
    /// Returns an action to fade a light to a given percent.
    /// </summary>
    /// <returns>The fade to action.</returns>
    /// <param name="_sprite">Light to get action for.</param>
    /// <param name="_percent">Percent.</param>
    /// <param name="_dur">Duration of action.</param>
    public static IAction GetFadeToAction(ILightSprite _sprite, float _percent, float _dur) {
        // Percent is the target level, as in FadeTo; the action lasts the given duration.
        return new ConcurrentCompositeAction(new IAction[] {new DelegateAction(() => {
                _sprite.FadeTo(_percent, _dur);
            }), new Delay(_dur) });
    }

    /// <summary>
    /// Gets the lazy turn on light action.
    /// </summary>
    /// <returns>The turn on action.</returns>
    public static Func<ILightSprite, IAction> GetTurnOnLazyAction() {
        // Builds a new action for each light each time it is called.
        return new Func<ILightSprite, IAction>((ILightSprite sprite) => new DelegateAction(() => sprite.TurnOn()));
    }

    /// <summary>
    /// Gets the lazy turn off light action.
    /// </summary>
    /// <returns>The turn off action.</returns>
    public static Func<ILightSprite, IAction> GetTurnOffLazyAction() {
        return new Func<ILightSprite, IAction>((ILightSprite sprite) => new DelegateAction(() => sprite.TurnOff()));
    }

    /// <summary>
    /// Gets the lazy fade out light action.
    /// </summary>
    /// <returns>The fade out action.</returns>
    /// <param name="_dur">Duration</param>
    public static Func<ILightSprite, IAction> GetFadeOutLazyAction(float _dur) {
        // Each light gets its own composite, so no action instance is shared between lights.
        return new Func<ILightSprite, IAction>((ILightSprite sprite) =>
                new ConcurrentCompositeAction(new IAction[] {
                    new DelegateAction(() =>
                        sprite.FadeOut(_dur)), new Delay(_dur) }));
    }

    /// <summary>
    /// Gets the lazy fade in light action.
    /// </summary>
    /// <returns>The fade in action.</returns>
    /// <param name="_dur">Duration</param>
    public static Func<ILightSprite, IAction> GetFadeInLazyAction(float _dur) {
        return new Func<ILightSprite, IAction>((ILightSprite sprite) =>
                new ConcurrentCompositeAction(new IAction[] {new DelegateAction(() =>
                            sprite.FadeIn(_dur)), new Delay(_dur) }));
    }

    /// <summary>
    /// Gets the lazy fade to light action.
    /// </summary>
    /// <returns>The fade to action.</returns>
    /// <param name="_percent">Percent to fade sprite.</param>
    /// <param name="_dur">Duration</param>
    public static Func<ILightSprite, IAction> GetFadeToLazyAction(float _percent, float _dur) {
        // Example: 0 and 0.5 fade each light to 0 over 0.5 seconds.
        return new Func<ILightSprite, IAction>((ILightSprite sprite) =>
                new ConcurrentCompositeAction(new IAction[] {new DelegateAction(() =>
                            sprite.FadeTo(_percent, _dur)), new Delay(_dur) }));
    }
}
