/*
 * Builds top and bottom border sprites for a scene from NGUI atlases. SetBordersFor finds the
 * serialized BorderConfig for the level, adds a panel with two sprites under the parent, loads the
 * atlas's replacement from the resolution folder when it lacks one, then picks sprite names and
 * applies quarter-turn rotations. SetCustomBordersFor places the same sprites for an atlas loaded
 * by path, with rotations given in degrees, and registers that atlas with a UIAtlasCacheProxy on
 * the parent.
 */
using ZENLALIA;
using ValleRia.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ScreenBorder : MonoBehaviour
{
    /// <summary>
    /// One entry per scene; rotation and rotation2 are quarter-turn codes read by SetBordersFor,
    /// and empty sprite names mean the atlas is searched.
    /// </summary>
    [Serializable]
    public class BorderConfig
    {
        public static readonly string defaultAtlas = "Select the scene or prefab for this border...";

        public UIAtlas atlas;

        public string scene = string.Empty;

        public string prevScene = string.Empty;

        public string topBorderName = string.Empty;

        public string botBorderName = string.Empty;

        public int rotation;

        public int rotation2;

        public bool opened;

        public bool altScene;
    }

    [SerializeField]
    private List<BorderConfig> borders = new List<BorderConfig>();

    [SerializeField]
    private int defaultRotation = 1;

    [SerializeField]
    private int defaultRotation2;

    public GameObject panelPrefab;

    public UISprite topBorderSpritePrefab;

    public UISprite botBorderSpritePrefab;

    private UISprite topBorderSprite;

    private UISprite botBorderSprite;

    public string defaultBorderFolder = "Borders";

    private string borderPath = "Borders/";

    public void SetCustomBordersFor(string atlasPath, int rotTop, int rotBot, GameObject parent)
    {
        // atlasPath must name a prefab under Resources that carries a UIAtlas; if Load returns
        // null, the GetComponent call throws.
        GameObject gameObject = Resources.Load<GameObject>(atlasPath);
        UIAtlas component = gameObject.GetComponent<UIAtlas>();
        SceneUtils.CreateAtlasSelector(parent, component, borderPath);
        ValleRia.Logging.Logger.Debug("SetCustomBordersFor: " + atlasPath + ", atlas: " + component + ", replacement:" + component.replacement);
        GameObject gameObject2 = NGUITools.AddChild(parent, panelPrefab.gameObject);
        gameObject2.layer = base.gameObject.layer;
        gameObject2.AddComponent<UIPanel>().depth = 0;
        topBorderSprite = NGUITools.AddChild(gameObject2, topBorderSpritePrefab.gameObject).GetComponent<UISprite>();
        botBorderSprite = NGUITools.AddChild(gameObject2, botBorderSpritePrefab.gameObject).GetComponent<UISprite>();
        // Each sprite is centred half its height beyond the 1024 reference height: a sprite 100
        // high sits at y 562, so its inner edge meets y 512, the top of the screen; the bottom
        // sprite mirrors this at -562.
        topBorderSprite.transform.localPosition = Vector3.up * (ResolutionHelper.halfScreenHeight + topBorderSprite.height / 2f);
        botBorderSprite.transform.localPosition = Vector3.down * (ResolutionHelper.halfScreenHeight + botBorderSprite.height / 2f);
        topBorderSprite.atlas = component;
        botBorderSprite.atlas = component;
        topBorderSprite.spriteName = GetBorderSpriteNameFor("top_border", component);
        botBorderSprite.spriteName = GetBorderSpriteNameFor("bottom_border", component);
        // rotTop and rotBot are whole degrees about z, unlike the quarter-turn codes in
        // BorderConfig.
        topBorderSprite.transform.eulerAngles = rotTop * Vector3.forward;
        botBorderSprite.transform.eulerAngles = rotBot * Vector3.forward;
        CheckAddCacheProxy(parent, component);
    }

    private void CheckAddCacheProxy(GameObject _obj, UIAtlas _atlas)
    {
        if (!(_atlas == null))
        {
            // Reuses a proxy already on the object and adds one only when it is missing; a null
            // atlas is skipped.
            UIAtlasCacheProxy uIAtlasCacheProxy = _obj.GetComponent<UIAtlasCacheProxy>();
            if (uIAtlasCacheProxy == null)
            {
                uIAtlasCacheProxy = _obj.AddComponent<UIAtlasCacheProxy>();
            }
            uIAtlasCacheProxy.Register(_atlas);
        }
    }

    public bool SetBordersFor(string levelName, GameObject parent)
    {
        // Unity names clones with a (Clone) suffix, so it is stripped before the exact scene
        // match.
        BorderConfig borderConfigFor = GetBorderConfigFor(levelName.Replace("(Clone)", string.Empty));
        if (borderConfigFor != null && borderConfigFor.atlas != null)
        {
            UIAtlas atlas = borderConfigFor.atlas;
            SceneUtils.CreateAtlasSelector(parent, atlas, borderPath);
            GameObject gameObject = NGUITools.AddChild(parent, panelPrefab.gameObject);
            gameObject.layer = base.gameObject.layer;
            gameObject.AddComponent<UIPanel>().depth = 0;
            UISprite uISprite = NGUITools.AddChild(gameObject, topBorderSpritePrefab.gameObject).GetComponent<UISprite>();
            UISprite uISprite2 = NGUITools.AddChild(gameObject, botBorderSpritePrefab.gameObject).GetComponent<UISprite>();
            uISprite.transform.localPosition = Vector3.up * (ResolutionHelper.halfScreenHeight + uISprite.height / 2f);
            uISprite2.transform.localPosition = Vector3.down * (ResolutionHelper.halfScreenHeight + uISprite2.height / 2f);
            // An atlas with no replacement, or one that points to itself, gets its real atlas
            // loaded from Resources; if that still fails, the method logs and returns false, and
            // the panel and sprites already added stay under parent.
            if (atlas.replacement == null || atlas.replacement == atlas)
            {
                atlas.replacement = LoadAtlasFor(levelName, atlas.gameObject.name);
            }
            if (atlas.replacement == null || atlas.replacement == atlas)
            {
                Debug.LogError("Error: Couldn't find the original atlas for " + atlas.gameObject.name + " DummyAtlas");
                return false;
            }
            uISprite.atlas = atlas;
            uISprite2.atlas = atlas;
            uISprite.spriteName = string.Empty;
            uISprite2.spriteName = string.Empty;
            // A configured name that is not empty wins; otherwise the first atlas sprite whose
            // name contains the fragment is used.
            if (borderConfigFor.topBorderName != null && borderConfigFor.topBorderName != string.Empty)
            {
                uISprite.spriteName = borderConfigFor.topBorderName;
            }
            else
            {
                uISprite.spriteName = GetBorderSpriteNameFor("top_border", atlas);
            }
            if (borderConfigFor.botBorderName != null && borderConfigFor.botBorderName != string.Empty)
            {
                uISprite2.spriteName = borderConfigFor.botBorderName;
            }
            else
            {
                uISprite2.spriteName = GetBorderSpriteNameFor("bottom_border", atlas);
            }
            if (uISprite.spriteName == string.Empty && uISprite2.spriteName == string.Empty)
            {
                return false;
            }
            // A rotation of 1 means 0 degrees and each step adds 90, so 2 gives 90. The bottom
            // copies the top when rotation2 is 0; otherwise it uses (rotation2 - 2) * 90, so 3
            // gives 90 and 2 gives 0.
            uISprite.transform.eulerAngles = (borderConfigFor.rotation - 1) * 90f * Vector3.forward;
            uISprite2.transform.eulerAngles = ((borderConfigFor.rotation2 == 0) ? (borderConfigFor.rotation - 1) : (borderConfigFor.rotation2 - 2)) * 90f * Vector3.forward;
            // An even rotation gives the top a quarter turn, so its width and height are swapped,
            // for example 768x100 becomes 100x768 before the 90 degree turn; the bottom follows
            // only when it copies the top.
            if (borderConfigFor.rotation % 2 == 0)
            {
                uISprite.SetDimensions(uISprite.height, uISprite.width);
                if (borderConfigFor.rotation2 == 0)
                {
                    uISprite2.SetDimensions(uISprite2.height, uISprite2.width);
                }
            }
            // An odd, nonzero rotation2 gives the bottom a quarter turn of its own, so it gets the
            // same swap.
            if (borderConfigFor.rotation2 != 0 && borderConfigFor.rotation2 % 2 != 0)
            {
                uISprite2.SetDimensions(uISprite2.height, uISprite2.width);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first name in atlas order that contains the fragment, so top_border also matches
    /// a name like forest_top_border_2; with no match it logs and returns the fragment itself,
    /// which then becomes the sprite name.
    /// </summary>
    private string GetBorderSpriteNameFor(string partialBorderName, UIAtlas atlas)
    {
        foreach (UISpriteData uISpriteData in atlas.spriteList)
        {
            if (uISpriteData.name.Contains(partialBorderName))
            {
                return uISpriteData.name;
            }
        }
        Debug.LogError("ERROR: No " + partialBorderName + " border for this scene in the " + atlas.name + " atlas.");
        return partialBorderName;
    }

    private BorderConfig GetBorderConfigFor(string levelName)
    {
        // The match is exact and case-sensitive; with duplicate scene entries the first in the
        // list wins, and null means no borders.
        foreach (BorderConfig border in borders)
        {
            if (border.scene.Equals(levelName))
            {
                return border;
            }
        }
        return null;
    }

    private UIAtlas LoadAtlasFor(string levelName, string atlasName)
    {
        UIAtlas result = null;
        levelName = levelName.Replace("(Clone)", string.Empty);
        // The path is the tier folder, then /Borders/, then the atlas name, for example
        // XHDPI/Borders/Forest; null comes back if nothing loads or the prefab has no UIAtlas.
        string textureResolutionFolder = ResolutionHelper.GetTextureResolutionFolder();
        string text = "/" + borderPath;
        GameObject gameObject = Resources.Load(textureResolutionFolder + text + atlasName, typeof(GameObject)) as GameObject;
        if (gameObject != null)
        {
            result = gameObject.GetComponent<UIAtlas>();
            if (result != null)
            {
                return result;
            }
        }
        return result;
    }
}
