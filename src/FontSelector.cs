/*
 * Swaps each dummy NGUI font for a replacement font prefab loaded from Resources under the current
 * texture resolution folder, then points that replacement's atlas at the material from the same
 * folder. Awake runs the reload and registers every replacement with ResourceCache<UIFont>.
 * OnDestroy unregisters them and unloads a font's atlas material once the cache reports no
 * remaining references. Errors are caught and logged per font, so one bad entry doesn't stop the
 * rest.
 */
using System;
using ValleRia.Logging;
using UnityEngine;

using Logger = ValleRia.Logging.Logger;

public class FontSelector : MonoBehaviour
{
	// dummy fonts that need to be replaced
 	public UIFont[] dummyFonts;
	
	/// <summary>
	/// Awake passes this as the override flag, so while it is true ShouldLoadFont returns true for
	/// every font at startup.
	/// </summary>
	public const bool RELOAD_BY_DEFAULT = true;

    const string XHDPI = "XHDPI";

	// Use this for initialization
	void Awake () 
	{
        ReloadFonts(RELOAD_BY_DEFAULT);
    }
	
	private void ReloadFonts(bool _override)
	{
		DateTime start = DateTime.Now;
		string textureResolutionFolder = ResolutionHelper.GetTextureResolutionFolder();
		
		foreach (UIFont dummyFont in dummyFonts) 
		{
			try
			{
				if ( ShouldLoadFont(dummyFont, _override) )
				{
					// Outside the XHDPI folder, a replacement the cache sees for the first time
					// has its material unloaded and is cleared before the lower-resolution font is
					// loaded.
					if (XHDPI != ResolutionHelper.GetTextureResolutionFolder() 
						&& ResourceCache<UIFont>.FirstTime(dummyFont.replacement))
					{
						GetRidOfXHDPIRefs(dummyFont);
					}

					// Example: a resolution folder "HDPI" and a font object named "Title" give the
					// Resources path "HDPI/fonts/Title".
					string fontsFolder = textureResolutionFolder + "/fonts/";

					ReloadFont(dummyFont, fontsFolder);
				}
                
                // Runs even when no load happened, so an existing replacement is still counted and
                // pairs with the Unregister in OnDestroy.
                ResourceCache<UIFont>.Register(dummyFont.replacement);
			}
			catch (Exception ex)
			{
				string fontName = (dummyFont == null) ? "NULL" : dummyFont.name;

				Logger.Error(" *** Exception loading font in " + ZENLALIA.Scenes.Scenes.Instance.CurrentLevelName
					+ " , object" + this.gameObject.name + ", name=" + fontName + ", error=" + ex, null);
			}
		}
	}
	
	private void ReloadFont(UIFont _dummyFont, string finalFolder) 
	{
		try
		{
			// If no prefab exists at this path, resGO is null and GetComponent throws, which lands
			// in the catch below.
			string fontFile = finalFolder + _dummyFont.gameObject.name;
			GameObject resGO = Resources.Load<GameObject>(fontFile);
			_dummyFont.replacement = resGO.GetComponent<UIFont>();
			
			if (_dummyFont.replacement == null)
			{
				Logger.Error(" >>>> Font was NOT loaded properly: " + _dummyFont.gameObject.name + ", filename: " + fontFile, null);
			}
			
			// font is loaded, let's pass the atlas material to the "placeholder" one.
			// Notes:
			// 1. while precooking, the material for the atlas needs to be pre-referenced.
			//    so, if we precook this reference path is respected. Which might result in precooking
			//    the material for the lower res for hd device.
			// 2. This is not an issue for Android, as iOS bundle will not package these materials.
			
			Material atlasMat = Resources.Load<Material>(finalFolder + _dummyFont.replacement.atlas.name);
			// The atlas material is loaded by the atlas's name from the same resolution folder as
			// the font.
			_dummyFont.replacement.atlas.spriteMaterial = atlasMat;
		} catch (Exception ex)
		{
			Logger.Error(
				"Exception while loading font file at: " + finalFolder + ", font:" + _dummyFont.name 
				+ ", object" + this.gameObject.name 
				+ ", Exception : " + ex 
				, null);
		}
	}
	
	private bool ShouldLoadFont(UIFont _dummyFont, bool _override)
	{
		// Reload when forced, when no replacement is set, when the font is its own replacement, or
		// when the cache hasn't seen the replacement yet.
		return _override || _dummyFont.replacement == null || _dummyFont.replacement == _dummyFont || ResourceCache<UIFont>.FirstTime(_dummyFont.replacement);
	}
	
	private void GetRidOfXHDPIRefs(UIFont _dummyFont)
	{
		try
		{
			// Failures here are ignored so that the load that follows still runs.
			Resources.UnloadAsset(_dummyFont.replacement.material);
			_dummyFont.replacement = null;
		}
		catch (Exception)
		{
		}
	}

    /// <summary>
    /// With _setNullImmediately false, clearing is left to ResourceCache.ScheduleNullifyResource;
    /// OnDestroy passes true.
    /// </summary>
    private void UnloadFont(UIFont _dummyFont, bool _setNullImmediately)
    {
        try
        {
            Resources.UnloadAsset(_dummyFont.atlas.spriteMaterial);
        }
        catch (Exception)
        {
            Debug.LogWarning("Atlas not found : " + _dummyFont.atlas.replacement.name);
        }

        if (_setNullImmediately)
        {
            _dummyFont.replacement = null;
        }
        else
        {
            ResourceCache<UIFont>.ScheduleNullifyResource(_dummyFont);
        }
    }

    void OnDestroy()
    {
        foreach (UIFont dummyFont in dummyFonts)
        {
            try
            {
                if (dummyFont != null)
                {
                    ResourceCache<UIFont>.Unregister(dummyFont.replacement);

                    // Unregister runs first so HasRefs no longer counts this component, and only
                    // the last holder unloads the material.
                    if (!ResourceCache<UIFont>.HasRefs(dummyFont.replacement) && dummyFont.replacement != null)
                    {
                        UnloadFont(dummyFont, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception with unloading font : " + dummyFont + " from " + Application.loadedLevelName + " Error: " + ex, null);
            }
        }
    }
}
