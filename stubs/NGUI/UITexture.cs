// Stand-in for the NGUI widget library: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	Material mMaterial;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	/// <summary>
	/// The material the texture is drawn with; missing art is a blank material.
	/// </summary>
	public Material material
	{
		get
		{
			if (mMaterial == null) mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMaterial;
		}
		set { mMaterial = value; }
	}
}
