// Stand-in for the NGUI widget library: a scrollable panel; it keeps its settings and can go back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool constrainOnDrag = false;
	public float scrollWheelFactor = 0.25f;
	public float springTime = 0.25f;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	bool mStartKept;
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
}

/// <summary>
/// Hands the drags on its object to a scroll view.
/// </summary>
public class UIDragScrollView : MonoBehaviour { }
