// Stand-in for the NGUI widget library: runs delegates on the touch events its object receives.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();

	/// <summary>
	/// Run when a touch that began on the object lifts off over it, i.e. on every click.
	/// </summary>
	public List<EventDelegate> onTouchOff = new List<EventDelegate>();

	/// <summary>
	/// Touches reach an object only through an enabled collider, where it has one.
	/// </summary>
	bool touchable
	{
		get
		{
			Collider c = GetComponent<Collider>();
			if (c != null) return c.enabled;
			Collider2D c2 = GetComponent<Collider2D>();
			return c2 == null || c2.enabled;
		}
	}

	void OnHover(bool isOver)
	{
		if (touchable) EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
	}

	void OnPress(bool pressed)
	{
		if (touchable) EventDelegate.Execute(pressed ? onPress : onRelease);
	}

	void OnClick()
	{
		if (!touchable) return;
		EventDelegate.Execute(onClick);
		EventDelegate.Execute(onTouchOff);
	}

	void OnDragOver(GameObject go)
	{
		if (touchable) EventDelegate.Execute(onDragOver);
	}
}
