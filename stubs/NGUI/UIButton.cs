// Stand-in for the NGUI widget library: buttons that run their delegates when clicked and show a colour and sprite per state.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	protected UIWidget mWidget;
	Color mDefaultColor;
	bool mInitDone;

	/// <summary>
	/// The widget on this object, which shows the state.
	/// </summary>
	protected UIWidget targetWidget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget;
		}
	}

	/// <summary>
	/// The colour of the Normal state; at first the target widget's own colour.
	/// </summary>
	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set
		{
			Init();
			mDefaultColor = value;
			if (mState == State.Normal && targetWidget != null) targetWidget.color = value;
		}
	}

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		mDefaultColor = targetWidget != null ? targetWidget.color : Color.white;
	}

	public virtual void SetState(State state, bool instant)
	{
		Init();
		mState = state;
		if (targetWidget == null) return;
		switch (state)
		{
			case State.Hover: targetWidget.color = hover; break;
			case State.Pressed: targetWidget.color = pressed; break;
			case State.Disabled: targetWidget.color = disabledColor; break;
			default: targetWidget.color = mDefaultColor; break;
		}
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Run when a touch that began on the button lifts off over it, i.e. on every click.
	/// </summary>
	public List<EventDelegate> onTouchOff = new List<EventDelegate>();

	string mNormalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null && targetWidget is UISprite) mNormalSprite = ((UISprite)targetWidget).spriteName;
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	/// <summary>
	/// Enabled, and its collider (if it has one) enabled too.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			if (c != null) return c.enabled;
			Collider2D c2 = GetComponent<Collider2D>();
			return c2 == null || c2.enabled;
		}
	}

	public override void SetState(State state, bool instant)
	{
		string normal = normalSprite;
		base.SetState(state, instant);
		switch (state)
		{
			case State.Hover: SetSprite(hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
			default: SetSprite(normal); break;
		}
	}

	void SetSprite(string sprite)
	{
		UISprite target = targetWidget as UISprite;
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}

	void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
		EventDelegate.Execute(onTouchOff);
	}
}
