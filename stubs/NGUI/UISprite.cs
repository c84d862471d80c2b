// Stand-in for the NGUI widget library: a sprite from an atlas, by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>
	/// Sizes the widget to its sprite's size in the atlas; a sprite the atlas does not hold keeps the size it has.
	/// </summary>
	public void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd != null) SetDimensions(sd.width, sd.height);
	}

	public void MakePixelPerfectAndAdapt()
	{
		MakePixelPerfect();
	}
}
