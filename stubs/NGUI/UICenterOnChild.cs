// Stand-in for the NGUI widget library: centres its scroll view on one of its children, the nearest one when a drag ends.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public float nextPageThreshold = 0f;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	UIScrollView scrollView { get { return NGUITools.FindInParents<UIScrollView>(gameObject); } }

	/// <summary>
	/// A drag of the scroll view ends centred on the child closest to the middle.
	/// </summary>
	void OnEnable()
	{
		UIScrollView sv = scrollView;
		if (sv != null) sv.onDragFinished = Recenter;
	}

	/// <summary>
	/// The centre of the scroll view's visible region, in the scroll view's space.
	/// </summary>
	Vector3 ViewCenter(UIScrollView sv)
	{
		UIPanel panel = sv.GetComponent<UIPanel>();
		if (panel == null) return Vector3.zero;
		Vector4 clip = panel.finalClipRegion;
		return new Vector3(clip.x, clip.y, 0f);
	}

	/// <summary>
	/// The active child closest to the centre of the view.
	/// </summary>
	public Transform GetClosest()
	{
		UIScrollView sv = scrollView;
		if (sv == null) return null;
		Vector3 center = ViewCenter(sv);
		Transform closest = null;
		float best = float.MaxValue;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			Vector3 p = sv.transform.InverseTransformPoint(child.position);
			float d = new Vector2(p.x - center.x, p.y - center.y).sqrMagnitude;
			if (d < best) { best = d; closest = child; }
		}
		return closest;
	}

	public void Recenter()
	{
		Recenter(GetClosest());
	}

	public void Recenter(Transform target)
	{
		if (target != null) CenterOn(target, true);
	}

	/// <summary>
	/// Moves the scroll view so that target sits at the centre of the view: sprung on the engine clock
	/// when animated, at once otherwise.
	/// </summary>
	public void CenterOn(Transform target, bool animate)
	{
		UIScrollView sv = scrollView;
		if (sv == null || target == null) return;
		mCenteredObject = target.gameObject;

		Transform svt = sv.transform;
		Vector3 offset = svt.InverseTransformPoint(target.position) - ViewCenter(sv);
		offset.z = 0f;
		Vector3 pos = svt.localPosition - offset;
		if (animate)
		{
			SpringPanel.Begin(sv.gameObject, pos, springStrength);
		}
		else
		{
			SpringPanel sp = sv.GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			svt.localPosition = pos;
			UIPanel panel = sv.GetComponent<UIPanel>();
			if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x + offset.x, panel.clipOffset.y + offset.y);
		}
	}
}
