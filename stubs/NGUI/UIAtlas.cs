// Stand-in for the NGUI widget library: a sprite atlas (material plus named sprite rectangles), which may hand on to a replacement atlas.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	UIAtlas mReplacement;
	Material mMaterial;
	List<UISpriteData> mSprites = new List<UISpriteData>();

	/// <summary>
	/// An atlas that this one hands everything on to; set to itself it is cleared.
	/// </summary>
	public UIAtlas replacement
	{
		get { return mReplacement; }
		set { mReplacement = value == this ? null : value; }
	}

	public Material spriteMaterial
	{
		get { return mReplacement != null ? mReplacement.spriteMaterial : mMaterial; }
		set
		{
			if (mReplacement != null) mReplacement.spriteMaterial = value;
			else mMaterial = value;
		}
	}

	/// <summary>
	/// The names of the atlas's sprites, as its layout lists them (their rectangles are missing art).
	/// </summary>
	List<string> spriteNames
	{
		set { foreach (string n in value) mSprites.Add(new UISpriteData { name = n }); }
	}

	public List<UISpriteData> spriteList
	{
		get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
	}

	public Texture texture
	{
		get
		{
			Material mat = spriteMaterial;
			return mat != null ? mat.mainTexture : null;
		}
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in spriteList)
		{
			if (sd.name == name) return sd;
		}
		return null;
	}

	/// <summary>
	/// Tells the sprites drawn from this atlas to refresh; the stand-in draws nothing, and a sprite reads its atlas when asked.
	/// </summary>
	public void MarkAsChanged() { }
}

/// <summary>
/// One sprite of an atlas: its name and rectangle in pixels.
/// </summary>
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;

	public void SetRect(int x, int y, int width, int height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}
