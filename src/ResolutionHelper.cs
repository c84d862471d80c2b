/*
 * Answers resolution questions for the UI: which texture tier the device uses (and so its
 * Resources folder and size multiplier), fixed reference and playable sizes, the live UIRoot size,
 * and orientation checks. The static constructor computes the tier once from the Screen pixel
 * size, and only SetForceGraphicsTo computes it again. The folder and multiplier lookups index
 * arrays by the enum's integer value, so the enum and both arrays must stay in the same order.
 */
using UnityEngine;

public class ResolutionHelper {
	public enum textureResolution {
		UNSET = 0,
		XHDPI = 1,
		XXHDPI = 2,
	}
	
	/// <summary>
	/// Indexed by (int)textureResolution: XHDPI gives 1 and XXHDPI gives 2, so XXHDPI art is twice
	/// the XHDPI size.
	/// </summary>
	private static float[] textureSizeMultiplier = new float[] {1f, 1f, 2f};
	
	private static string[] textureFolderName = new string[] {"None","XHDPI","XXHDPI"};
	
	private static textureResolution _currentTextureResolution = textureResolution.UNSET;
	public static textureResolution currentTextureResolution
	{
		get{ return _currentTextureResolution; }
		private set { _currentTextureResolution = value; }
	}
	
	static int customDpi = 90 ;
	
	public static textureResolution forceGraphicsMode = textureResolution.UNSET;

	static ResolutionHelper()
	{
		CalculateCurrentTextureResolution();
	}

	public static float screenWidth { get{ return 768f; } }
	public static float screenHeight { get{ return 1024f; } }
	public static float halfScreenWidth { get{ return screenWidth/2f; } }
	public static float halfScreenHeight { get{ return screenHeight/2f; } }
	
	public static float playableWidth { get{ return 640f; } }
	public static float playableHeight { get{ return 960f; } }
	
	public static float halfPlayableWidth { get{ return playableWidth/2f; } }
	public static float halfPlayableHeight { get{ return playableHeight/2f; } }
	
	/// <summary>
	/// Reads the last entry of UIRoot.list, so at least one UIRoot must be listed or the index -1
	/// throws.
	/// </summary>
	public static float currentScreenWidth { get{ return UIRoot.list[UIRoot.list.Count-1].manualWidth; } }
	public static float currentScreenHeight { get{ return UIRoot.list[UIRoot.list.Count-1].manualHeight; } }
	public static float currentHalfScreenHeight { get { return currentScreenHeight * 0.5f; } }
	public static float currentHalfScreenWidth { get { return currentScreenWidth * 0.5f; } }
	public static float PlayableDockingWidth { get { return GetPlayableDockingPosX(); } }

	/// <summary>
	/// Landscape returns the fixed half playable width, 320; portrait returns half the current
	/// UIRoot manual width.
	/// </summary>
	private static float GetPlayableDockingPosX()
	{
		float halfScreenWidth;

		if(IsLandscape())
		{
			halfScreenWidth = halfPlayableWidth;
		}
		else
		{
			halfScreenWidth = currentHalfScreenWidth;
		}
		
		return halfScreenWidth;
	}

	public static void SetForceGraphicsTo(textureResolution mode)
	{
		forceGraphicsMode = mode;
		CalculateCurrentTextureResolution();
	}

	public static bool IsHdVersion()
	{
		return currentTextureResolution == textureResolution.XXHDPI; 
	}
	
	/// <summary>
	/// Gets the device screen diagonal.
	/// </summary>
	/// <returns>The device screen diagonal in Inches.</returns>
	public static float GetScreenInches()
	{
		// A zero dpi would make the divisions below infinite, so customDpi (90) is returned
		// instead.
		if(UnityEngine.Screen.dpi == 0) { return customDpi; }
		float width = UnityEngine.Screen.width / UnityEngine.Screen.dpi;
		float height = UnityEngine.Screen.height / UnityEngine.Screen.dpi;
		return Mathf.Sqrt(width*width+height*height);
	}
	
	public static float GetSizeMultiplierFromXHDPI()
	{
		return textureSizeMultiplier[(int)currentTextureResolution];
	}
	
	public static float GetSizeMultiplierFromXHDPI(textureResolution mode)
	{
		return textureSizeMultiplier[(int)mode];
	}
	
	public static string GetTextureResolutionFolder()
	{
		return textureFolderName[(int)currentTextureResolution];
	}
	
	public static string GetTextureResolutionFolder(textureResolution mode)
	{
		return textureFolderName[(int)mode];
	}
	
	private static void CalculateCurrentTextureResolution()
	{
		// The forced mode applies only when Developer.isDebugBuild is true and the mode is not
		// UNSET; otherwise the pixel size decides, so 1536x2048 meets both limits and gets XXHDPI
		// while 768x1024 gets XHDPI.
		if(Developer.isDebugBuild && forceGraphicsMode != textureResolution.UNSET)
		{
			currentTextureResolution = forceGraphicsMode;
		}
		else if(UnityEngine.Screen.height >= 1532 && UnityEngine.Screen.width >= 1024)
		{
			currentTextureResolution = textureResolution.XXHDPI;
		}
		else
		{
			currentTextureResolution = textureResolution.XHDPI;
		}
	}
	
	
	public static bool IsLandscape()
	{
		// A square screen, ratio exactly 1, counts as portrait.
		return Mathf.Abs(Screen.width / (float)Screen.height) > 1f;
	}
	
	public static bool IsIPadArea()
	{
		// True only near a 3:4 portrait ratio: 768x1024 and 1536x2048 both give 0.75, while a
		// landscape 1024x768 gives about 1.33.
		return Mathf.Abs(Screen.width / (float)Screen.height - 0.75f) < 0.005f;
	}
	
}
