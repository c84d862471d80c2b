// Stand-in for the NGUI widget library: an item that can be dragged and dropped, driven by the drag events its object receives.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;
	protected UIRoot mRoot;
	protected bool mDragging = false;

	void OnDragStart()
	{
		if (!enabled) return;
		if (mTrans == null) mTrans = transform;
		mDragging = true;
		OnDragDropStart();
	}

	void OnDrag(Vector2 delta)
	{
		if (mDragging && enabled) OnDragDropMove(delta);
	}

	/// <summary>
	/// Ends the drag; the object under the touch (UICamera.hoveredObject) is where the item was dropped.
	/// </summary>
	void OnDragEnd()
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += (Vector3)delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mTrans.parent = mParent;
	}
}
