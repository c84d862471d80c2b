/*
 * Replaces each placeholder UIAtlas in dummyAtlases with a real atlas prefab and material loaded
 * from Resources when the component awakes, and releases them when it is destroyed. ReloadAtlases
 * builds the folder from the resolution folder plus path, asks ShouldLoadAtlas about each entry,
 * may unload the old material through GetRidOfXHDPIRefs, then lets ReloadAtlas set replacement and
 * spriteMaterial. Each replacement is registered in ResourceCache<UIAtlas>, so OnDestroy unloads a
 * material only once no other registration still references it.
 */
using System;
using System.Linq;
using UnityEngine;
using ZENLALIA.Scenes;
using ValleRia.Logging;
using Logger = ValleRia.Logging.Logger;

public class AtlasSelector : MonoBehaviour
{
    public UIAtlas[] dummyAtlases;
    public string path;

    /// <summary>
    /// Awake passes this value, so ShouldLoadAtlas returns true for every non-null entry on awake.
    /// </summary>
    public const bool RELOAD_BY_DEFAULT = true;

    private const string XHDPI = "XHDPI";

    private void Awake()
    {
        ReloadAtlases(RELOAD_BY_DEFAULT);
    }

    /// <summary>
    /// Should I reload atlases anyways? 
    /// </summary>
    public void ReloadAtlases(bool _override)
    {
        DateTime startTime = DateTime.Now;
        string resolution = ResolutionHelper.GetTextureResolutionFolder() + "/";
        if (path == string.Empty)
            Logger.Notice("WARNING - NO PATH FOR ATLAS SELECTOR from " + gameObject.name + " gameobject", null);
        else if (path == null)
            path = string.Empty;
        // A path without a trailing slash gets one, so resolution folder R and path "Atlases" give
        // the folder "R/Atlases/". An empty or null path becomes "/".
        string realPath = (!string.IsNullOrEmpty(path) && path[path.Length - 1] == '/' ? path : path + "/");

        if (dummyAtlases != null)
        {
            foreach (UIAtlas _dummyAtlas in dummyAtlases)
            {
                if (_dummyAtlas == null) { Logger.Warning(" >> Cannot load dummy atlas because it is null. parent=" + gameObject.name, null); continue; }

                string finalFolder = resolution + realPath;
                try
                {
                    if (ShouldLoadAtlas(_dummyAtlas, _override))
                    {
                        // Outside the XHDPI folder, a replacement the cache has not seen yet has
                        // its material unloaded and is cleared before the reload.
                        if (XHDPI != ResolutionHelper.GetTextureResolutionFolder() && ResourceCache<UIAtlas>.FirstTime(_dummyAtlas.replacement))
                        {
                            GetRidOfXHDPIRefs(_dummyAtlas);
                        }
                        ReloadAtlas(_dummyAtlas, finalFolder);
                    }
                    // This runs whether or not a load happened, so each awake adds one reference
                    // that the matching OnDestroy removes.
                    ResourceCache<UIAtlas>.Register(_dummyAtlas.replacement);
                }
                catch (Exception e)
                {
                    string msg = _dummyAtlas == null ? "NULL" : _dummyAtlas.gameObject.name;
                    Logger.Error(" *** Exception loading atlas in " + Scenes.Instance.CurrentLevelName + " , object" + gameObject.name + " from: " + finalFolder + ", name=" + msg + ", error=" + e, null);
                }
            }
        }
        else
        {
            Debug.LogWarning("WARNING - NO ATLAS LIST from " + gameObject.name + " Object, You might want to assign one and use the ReloadAtlases() method.");
        }
    }

    private void ReloadAtlas(UIAtlas dummyAtlas, string finalFolder)
    {
        if (dummyAtlas != null)
        {
            try
            {

                string fullPath = finalFolder + dummyAtlas.gameObject.name;
                // The prefab and the material share one name, the placeholder's GameObject name.
                // If no prefab is found, GetComponent throws and the error is logged below.
                GameObject sprites = Resources.Load<GameObject>(fullPath);
                Material material = Resources.Load<Material>(fullPath);
                dummyAtlas.replacement = sprites.GetComponent<UIAtlas>();
                dummyAtlas.replacement.spriteMaterial = material;
            }
            catch (Exception e)
            {
                Logger.Error(" *** Exception while reloading atlas by " + gameObject.name + ", name=" + dummyAtlas.name + ", error=" + e, null);
            }
        }
        else
        {
            Debug.LogWarning("This atlas is null - ignoring...");
        }
    }



    private bool ShouldLoadAtlas(UIAtlas _dummyAtlas, bool _override)
    {
        if (_dummyAtlas == null) return false;
        // Loads when forced, when there is no replacement, when the atlas is its own replacement,
        // or when the cache has not yet seen the replacement.
        return _override || _dummyAtlas.replacement == null || _dummyAtlas.replacement == _dummyAtlas || ResourceCache<UIAtlas>.FirstTime(_dummyAtlas.replacement);
    }

    private void GetRidOfXHDPIRefs(UIAtlas _dummyAtlas)
    {
        // Errors are ignored, such as those from a null replacement, which then stays null.
        try
        {
            Resources.UnloadAsset(_dummyAtlas.replacement.spriteMaterial);
            _dummyAtlas.replacement = null;
        }
        catch (Exception) { }
    }

    private void OnDestroy()
    {
        DateTime startTime = DateTime.Now;
        foreach (UIAtlas _dummyAtlas in dummyAtlases)
        {
            try
            {
                if (_dummyAtlas != null)
                {
                    // The registration is removed first. Unloading is then skipped while other
                    // selectors still reference the same replacement, so only the last holder
                    // unloads the material.
                    ResourceCache<UIAtlas>.Unregister(_dummyAtlas.replacement);

                    if (ResourceCache<UIAtlas>.HasRefs(_dummyAtlas.replacement)) continue;

                    if (_dummyAtlas.replacement != null)
                    {
                        Resources.UnloadAsset(_dummyAtlas.replacement.spriteMaterial);
                        _dummyAtlas.replacement = null;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(" *** Exception while unloading atlas by " + gameObject.name + ", name=" + _dummyAtlas.name + ", error=" + e + ", scene" + Application.loadedLevelName + ", " + gameObject.name, null);
            }
        }
    }
}
