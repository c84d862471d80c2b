// Stand-in for the NGUI widget library: progress bars and sliders holding a value from 0 to 1; a slider follows a press or drag along its width.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	/// <summary>
	/// Run when the value changes.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar
{
	/// <summary>
	/// The value at the touch's place along the slider's width (its widget's, centred on it).
	/// </summary>
	void TouchAt()
	{
		UIWidget w = GetComponent<UIWidget>();
		float width = (w != null ? w.width : 100) * transform.lossyScale.x;
		if (width != 0f) value = 0.5f + (UICamera.lastWorldPosition.x - transform.position.x) / width;
	}

	void OnPress(bool pressed)
	{
		if (pressed) TouchAt();
	}

	void OnDrag(Vector2 delta)
	{
		TouchAt();
	}
}
