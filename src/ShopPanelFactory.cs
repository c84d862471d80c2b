/*
 * Builds shop and upsell panels from prefabs and returns the panel component of the new instance.
 * Each create method joins a folder path and a panel ID into a Resources path, loads that prefab,
 * and adds an instance as a child of the current scene's parent object, or of the scene object
 * itself when it sits at the hierarchy root. Base shops load from the panels folder and upsell
 * panels from its UpsellPromo subfolder. Most methods then rename the instance to its panel ID.
 * Only the heart shop receives extra data (a game ID), and that happens after instantiation.
 */
using ZENLALIA.Scenes;
using ZENLALIA.Store;
using UnityEngine;

/// <summary>
///     Factory class responsible for creating the ShopPanels (Known in the game as Cases or "Dead Drops")
///     Responsible for instantiating prefabs and wiring them with their proper behaviour and data models.
/// </summary>
public class ShopPanelFactory
{
    #region PanelNames
    // Base Shops
    public const string ENERGY_SHOP_ID = "EnergyShopPanel";
    /// <summary>
    /// Each ID is both the prefab's asset name under PANELS_PATH and, for most panels, the name
    /// given to the instance, so renaming a prefab means changing its constant too.
    /// </summary>
    public const string HEART_SHOP_ID = "HeartShopPanel";
    public const string TOKENS_SHOP_ID = "TokensShopPanel";
    public const string GAME_MODES_SHOP_ID = "GameModesShopPanel";
    public const string UPGRADES_SHOP_ID = "UpgradesShopPanel";

    // Upsell Panels
    public const string RELAXED_UPSELL_ID = "RelaxedUpsellPanel";
    /// <summary>
    /// These IDs are resolved under UPSELL_PANELS_PATH, not PANELS_PATH, so their prefabs must live
    /// in the UpsellPromo folder.
    /// </summary>
    public const string ETERNAL_HEART_UPSELL_ID = "EternalHeartUpsellPanel";
    public const string STATS_UPSELL_ID = "StatsUpsellPanel";
    public const string ENERGY_EXPANSION_ID = "EnergyExpansionUpsellPanel";
    public const string ENERGY_GENERATOR_ID = "EnergyGeneratorUpsellPanel";
    public const string MONTHLY_PASS_ID = "MonthlyPassUpsellPanel";
    public const string STARTER_PACK_ID = "StarterPackUpsellPanel";

    // Paths
    private const string PANELS_PATH = "Prefabs/Panels/";
    /// <summary>
    /// Paths are joined to IDs by plain concatenation, so the trailing slash is required:
    /// "Prefabs/Panels/UpsellPromo/" + STATS_UPSELL_ID gives
    /// "Prefabs/Panels/UpsellPromo/StatsUpsellPanel".
    /// </summary>
    private const string UPSELL_PANELS_PATH = "Prefabs/Panels/UpsellPromo/";
    #endregion

    #region BaseShops
    /// <summary>
    ///     Creates an EnergyShopPanel
    /// </summary>
    /// <returns></returns>
    public EnergyShopPanel CreateEnergyShop()
    {
        // Resources.Load returns null when no prefab exists at this path, so the ID must match an
        // asset name inside a Resources folder.
        GameObject cPrefab = Resources.Load<GameObject>(PANELS_PATH + ENERGY_SHOP_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        // NGUITools.AddChild instantiates the prefab under the chosen parent, which puts the panel
        // in the same hierarchy as the running scene.
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        // GetComponent returns null when the prefab lacks an EnergyShopPanel component, and the
        // caller then receives null.
        EnergyShopPanel cMenu = cPanel.GetComponent<EnergyShopPanel>();
        return cMenu;
    }

    /// <summary>
    ///     Creates a HeartShopPanel
    /// </summary>
    /// <returns></returns>
    public HeartShopPanel CreateHeartShop(string _gameID)
    {
        // The heart shop follows the same load-and-attach steps as the other shops but also needs
        // a game ID.
        GameObject cPrefab = Resources.Load<GameObject>(PANELS_PATH + HEART_SHOP_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        HeartShopPanel cMenu = cPanel.GetComponent<HeartShopPanel>();
        // The game ID is set on the live instance after it is attached, not on the prefab asset,
        // so each created heart shop can carry its own ID.
        cMenu.SetGameID(_gameID);
        return cMenu;
    }

    /// <summary>
    ///     Creates an TokensShopPanel
    /// </summary>
    /// <returns></returns>
    public TokensShopPanel CreateTokensShop()
    {
        // Unlike the game modes, upgrades and upsell panels, this instance is not renamed and
        // keeps the name it got at instantiation.
        GameObject cPrefab = Resources.Load<GameObject>(PANELS_PATH + TOKENS_SHOP_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        TokensShopPanel cMenu = cPanel.GetComponent<TokensShopPanel>();
        return cMenu;
    }

    /// <summary>
    ///     Creates an GameModesShopPanel
    /// </summary>
    /// <returns></returns>
    public GameModesShopPanel CreateGameModesShop()
    {
        GameObject cPrefab = Resources.Load<GameObject>(PANELS_PATH + GAME_MODES_SHOP_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        // Renaming the instance makes its name equal to the panel ID constant instead of the
        // default name from instantiation.
        cPanel.name = GAME_MODES_SHOP_ID;
        GameModesShopPanel cMenu = cPanel.GetComponent<GameModesShopPanel>();
        return cMenu;
    }

    /// <summary>
    ///     Creates an UpgradeShopPanel
    /// </summary>
    /// <returns></returns>
    public UpgradesShopPanel CreateUpgradesShop()
    {
        GameObject cPrefab = Resources.Load<GameObject>(PANELS_PATH + UPGRADES_SHOP_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        // Same renaming as for the game modes shop, so the instance name equals UPGRADES_SHOP_ID.
        cPanel.name = UPGRADES_SHOP_ID;
        UpgradesShopPanel cMenu = cPanel.GetComponent<UpgradesShopPanel>();
        return cMenu;
    }
    #endregion

    #region UpsellPanels
    /// <summary>
    ///     Creates a RelaxedUpsellPanel
    /// </summary>
    /// <returns></returns>
    public RelaxedUpsellPanel CreateRelaxedUpsell()
    {
        // Every upsell method loads from UPSELL_PANELS_PATH and renames the instance to its ID.
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + RELAXED_UPSELL_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = RELAXED_UPSELL_ID;
        RelaxedUpsellPanel cMenu = cPanel.GetComponent<RelaxedUpsellPanel>();
        return cMenu;
    }

    /// <summary>
    ///     Creates an EternalHeartUpsellPanel
    /// </summary>
    /// <returns></returns>
    public EternalHeartUpsellPanel CreateEternalHeartUpsell()
    {
        // A missing prefab or a missing EternalHeartUpsellPanel component shows up here as a null
        // return, just as in the other methods.
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + ETERNAL_HEART_UPSELL_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = ETERNAL_HEART_UPSELL_ID;
        EternalHeartUpsellPanel cMenu = cPanel.GetComponent<EternalHeartUpsellPanel>();
        return cMenu;
    }

    /// <summary>
    ///     Creates an StatsUpsellPanel
    /// </summary>
    /// <returns></returns>
    public StatsUpsellPanel CreateStatsUpsell()
    {
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + STATS_UPSELL_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = STATS_UPSELL_ID;
        StatsUpsellPanel cMenu = cPanel.GetComponent<StatsUpsellPanel>();
        return cMenu;
    }

    /// <summary>
    /// Returns the component directly, with no local variable, but otherwise follows the same steps
    /// as the other upsell methods.
    /// </summary>
    public EnergyExpansionUpsellPanel CreateEnergyExpansionUpsell()
    {
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + ENERGY_EXPANSION_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = ENERGY_EXPANSION_ID;
        return cPanel.GetComponent<EnergyExpansionUpsellPanel>();
    }

    public MonthlyPassUpsellPanel CreateMonthlyPassUpsell()
    {
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + MONTHLY_PASS_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = MONTHLY_PASS_ID;
        return cPanel.GetComponent<MonthlyPassUpsellPanel>();
    }
    
    public EnergyGeneratorUpsellPanel CreateEnergyGeneratorUpsell()
    {
        GameObject cPrefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + ENERGY_GENERATOR_ID);
        GameObject cCurrentScene = GetCurrentScene();
        GameObject cParentObj = GetSceneParentObject(cCurrentScene);
        GameObject cPanel = NGUITools.AddChild(cParentObj, cPrefab);
        cPanel.name = ENERGY_GENERATOR_ID;
        return cPanel.GetComponent<EnergyGeneratorUpsellPanel>();
    }

    /// <summary>
    /// The method name says offer, but it loads the STARTER_PACK_ID prefab from the upsell folder
    /// like the other upsell panels.
    /// </summary>
    public StarterPackUpsellPanel CreateStarterPackOffer()
    {
        GameObject prefab = Resources.Load<GameObject>(UPSELL_PANELS_PATH + STARTER_PACK_ID);
        GameObject currentScene = GetCurrentScene();
        GameObject parentObj = GetSceneParentObject(currentScene);
        GameObject panel = NGUITools.AddChild(parentObj, prefab);
        panel.name = STARTER_PACK_ID;
        return panel.GetComponent<StarterPackUpsellPanel>();
    }
    #endregion

    #region Helper functions
    /// <summary>
    ///     Gets the game object of the currently running scene.
    /// </summary>
    /// <returns>UI element that we can use to place other UI elements.</returns>
    private GameObject GetCurrentScene()
    {
        // The "as" cast gives null when the current scene is not a MonoBehaviour, and reading
        // gameObject then throws a NullReferenceException, so each create method depends on the
        // scene being a component.
        var cScene = Scenes.Instance.CurrentScene as MonoBehaviour;
        return cScene.gameObject;
    }

    /// <summary>
    ///     Gets the parent object of a scene if its not null, returns a scene if its parent is null.
    /// </summary>
    /// <param name="_sceneObject">Currently running scene.</param>
    /// <returns> Returns the parent object or the scene</returns>
    private GameObject GetSceneParentObject(GameObject _sceneObject)
    {
        // Example: if the scene object sits under a root UI object, new panels become siblings of
        // the scene under that root; if the scene is itself at the root, the panels become its
        // children.
        if (_sceneObject.transform.parent != null)
        {
            return _sceneObject.transform.parent.gameObject;
        }
        // The scene object is the fallback parent, so this method never returns null for a
        // non-null input.
        return _sceneObject;
    }
    #endregion
}
