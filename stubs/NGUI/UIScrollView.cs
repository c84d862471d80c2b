// Stand-in for the NGUI widget library: a scrollable panel that moves with the drags handed to it, telling when a drag starts and finishes, and can go back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public enum DragEffect { MomentumAndSpring }

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool constrainOnDrag = false;
	public float scrollWheelFactor = 0.25f;
	public float springTime = 0.25f;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	bool mStartKept;
	bool mDragging;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	/// <summary>
	/// Puts the view back where it was when it woke, stopping any spring.
	/// </summary>
	public void ResetPosition()
	{
		KeepStart();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}

	/// <summary>
	/// Moves the view (and its clip region along) with a drag of delta in world space, while enabled; the first
	/// drag of a press starts the drag.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled) return;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		Vector3 before = transform.localPosition;
		transform.position += new Vector3(delta.x, delta.y, 0f);
		Vector3 moved = transform.localPosition - before;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
		if (mDragging) return;
		mDragging = true;
		if (onDragStarted != null) onDragStarted();
	}

	/// <summary>
	/// A press lifted after a drag finishes the drag.
	/// </summary>
	public void Press(bool pressed)
	{
		if (pressed || !mDragging) return;
		mDragging = false;
		if (onDragFinished != null) onDragFinished();
	}
}

/// <summary>
/// Hands the drags on its object to the scroll view above it.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
	UIScrollView target { get { return NGUITools.FindInParents<UIScrollView>(gameObject); } }

	void OnDrag(Vector2 delta)
	{
		UIScrollView sv = target;
		if (sv != null) sv.Drag(delta);
	}

	void OnPress(bool pressed)
	{
		UIScrollView sv = target;
		if (sv != null) sv.Press(pressed);
	}
}
