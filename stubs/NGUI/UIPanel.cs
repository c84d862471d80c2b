// Stand-in for the NGUI widget library: a panel that groups widgets, with depth, alpha and a clip region.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public static List<UIPanel> list = new List<UIPanel>();

	float mAlpha = 1f;
	int mDepth = 0;
	Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	Vector2 mClipOffset = Vector2.zero;

	/// <summary>
	/// One above the highest depth of the enabled panels.
	/// </summary>
	public static int nextUnusedDepth
	{
		get
		{
			int highest = int.MinValue;
			foreach (UIPanel p in list) highest = Mathf.Max(highest, p.depth);
			return highest == int.MinValue ? 0 : highest + 1;
		}
	}

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// The clip region in the panel's space: centre x, y and size z, w.
	/// </summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>
	/// How far the clip region has been scrolled from its base.
	/// </summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>
	/// The view moved by the clip offset: no panel clips here, so each covers the view.
	/// </summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
		}
	}

	public float width { get { return GetViewSize().x; } }

	/// <summary>
	/// The screen scaled to the panel's UIRoot's height.
	/// </summary>
	public Vector2 GetViewSize()
	{
		Vector2 size = new Vector2(Screen.width, Screen.height);
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		if (root != null && size.y > 0f) size *= root.manualHeight / size.y;
		return size;
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}
