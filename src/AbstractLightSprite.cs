/// <summary>
/// Abstract class for a light sprite, that implements fade in and out on top of an abstraction for fade to.
/// </summary>
public abstract class AbstractLightSprite : ILightSprite {

	public abstract void TurnOn();
	public abstract void TurnOff();
	public abstract void FadeTo(float _percent, float _dur);

	/// <summary>
	/// Only subclasses can create instances.
	/// </summary>
	protected AbstractLightSprite() {	}

	public void FadeIn(float _dur) {
		// Fade in is a fade to full level, 1.
		FadeTo(1, _dur);
	}

	public void FadeOut(float _dur) {
		// Fade out is a fade to level 0.
		FadeTo(0, _dur);
	}
}
