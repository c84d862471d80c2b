// Stand-in for the NGUI widget library: a font (dynamic, or drawn from an atlas), which may hand on to a replacement font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	UIFont mReplacement;
	UIAtlas mAtlas;
	Font mDynamicFont;
	Material mMaterial;

	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = value == this ? null : value; }
	}

	public UIAtlas atlas
	{
		get { return mReplacement != null ? mReplacement.atlas : mAtlas; }
		set
		{
			if (mReplacement != null) mReplacement.atlas = value;
			else mAtlas = value;
		}
	}

	public Font dynamicFont
	{
		get { return mReplacement != null ? mReplacement.dynamicFont : mDynamicFont; }
		set
		{
			if (mReplacement != null) mReplacement.dynamicFont = value;
			else mDynamicFont = value;
		}
	}

	/// <summary>
	/// The replacement's material, else the atlas's, else the dynamic font's, else its own.
	/// </summary>
	public Material material
	{
		get
		{
			if (mReplacement != null) return mReplacement.material;
			if (mAtlas != null) return mAtlas.spriteMaterial;
			if (mDynamicFont != null) return mDynamicFont.material;
			return mMaterial;
		}
		set
		{
			if (mReplacement != null) mReplacement.material = value;
			else mMaterial = value;
		}
	}
}
