/*
 * Builds a developer panel scene whose UI callbacks change the player's account, progress and
 * service settings so that game states can be reached quickly. Start fills the auth and
 * achievement lists, subscribes to dispatch and energy events, and calls UpdateAll to paint every
 * label; OnDestroy removes those subscriptions. Each button handler changes one setting through
 * Luminus, the service locators (ServicesByType, ServicesByID) or Developer.instance, then calls
 * the matching Update or Set method to redraw only its own label. Cycling controls keep an index
 * field that wraps to zero past the end of its list. Confirmation panels defer changes to
 * callbacks, so those callbacks refresh the UI themselves.
 */
#region Usings
using ZENLALIA.Flow;
using ZENLALIA.PromoCampaigns;
using ZENLALIA.Scenes;
using ZENLALIA.Store;
using Brimenex.Authentication;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.ExpiringAccess;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.ExpiringAccess;
using ValleRia.Games.Gamification;
using ValleRia.Logging;
using ValleRia.Offers;
using ValleRia.PersistentStorage;
using ValleRia.Social;
using ValleRia.StlAbstraction;
using ValleRia.Unity.Games.Gamification;
using ZENLALIA;
using ValleRia.Utils;
using ValleRia.Utils.Date;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZENLALIA.Content;
#endregion

public class DevPanelScene : GraphicLayer, IEventReceiver
{
	#region Member variables
	//Public for UI, don't need the m_ prefix
    public UIButton textButtonPrefab;
    public UILabel tokens;
    public UILabel perkPoints;
    public UILabel devMenuText;
    public UILabel forceGraphicsLabel;
    public UILabel hideDevModeText;
    public UILabel saveDevModeText;
    public UILabel autoPlayLabel;
    public UILabel dailyRewardButton;
    public UILabel gamingNetworkLabel;
    public UILabel gamingNetworkAchievementLabel;
    public UILabel gamingNetworkLeaderboardLabel;
    public UILabel gamingNetworkScoreToAddLabel;
    public UILabel energy;
    public UILabel levelXP;

    public GameObject[] resourcesButtons;
    public GameObject ftueButton;
    public GameObject difficultyButton;
    public GameObject dailyBoostAvailButton;
    public GameObject dailyBoostUnlockedButton;
    public GameObject forcedLuminusTokenButton;
    public GameObject authMethodCycleButton;
    public GameObject authUserCycleButton;
    public GameObject loginButton;
    public GameObject logoutButton;
    public GameObject cycleOffersButton;
    public GameObject activateCurrentOfferButton;
    public GameObject metricIDButton;
    public GameObject metricDecreaseButton;
    public GameObject metricIncreaseButton;
    public UILabel metricLabel;
    public GameObject voucherMgrButton;
    public GameObject voucherIDButton;
    public GameObject voucherDecreaseButton;
    public GameObject voucherIncreaseButton;
    public UILabel voucherLabel;

	//Private member variables
    private string m_prevUserToken = string.Empty;
    private const string AUTH_AUTO = "auto";
    private const string AUTH_FACEBOOK = "facebook";
    private const string AUTH_GAMECENTER = "game_center";
    private const string AUTH_GOOGLE_SIGNIN = "google";
    /// <summary>
    /// A forced profile index is split into a batch (0..MAX_BATCHES-1) and a position inside it
    /// (0..MAX_PROFILES_PER_BATCH-1), giving indexes 0 to 499.
    /// </summary>
    private const int MAX_PROFILES_PER_BATCH = 50;
    private const int MAX_BATCHES = 10;
    private int m_currentAuthMethodIndex;
    private int m_currentAuthUUIDIndex;
    /// <summary>
    /// Auth method names in cycling order; m_currentAuthMethodIndex points into this list.
    /// </summary>
    private IList<string> m_authMethods;
    /// <summary>
    /// Fake UUIDs per auth method. A null entry means "use the real account" and is shown as "real
    /// account".
    /// </summary>
    private IDictionary<string, List<string>> m_authUUIDs;
    /// <summary>
    /// How many levels above the current one the next fake XP grant aims at; it grows by one per
    /// grant, so repeated presses reach successive levels.
    /// </summary>
    private int m_nextLevelOffsetForFakeXP;
    private int m_offerIndex;
    /// <summary>
    /// Only one metric is set up, an int metric with min 0, max 15 and step 1, so metric cycling
    /// always stays at index 0.
    /// </summary>
    private IList<MetricConfig> m_metrics = new List<MetricConfig> {new MetricConfig("total_games", 0, 15, 1)};
    private const int tokensAmount = 1000;
    private const int energyAmount = 1;
    private int m_metricIndex;
    /// <summary>
    /// Voucher IDs and voucher managers are chosen through separate indexes, so any ID can be tried
    /// against any manager.
    /// </summary>
    private IList<string> m_voucherIDs = new List<string> {"premium_access_voucher", "relaxed_mode_voucher"};
    private IList<string> m_voucherMgrs = new List<string> {"vouchers_in_memory", "vouchers_in_luminus"};
    private int m_voucherIDIndex;
    private int m_voucherMgrIndex;
    private float autoPlayTime;
    /// <summary>
    /// Rounds and extra round time passed to AutoPlayTests when auto play starts; the round count
    /// never drops below 1.
    /// </summary>
    private int autoPlayRounds = 4;
    private int achievementSelected;
    private int leadeboardSelected;
    private int testScore = 0;
    private string[] testAchievementsIds;
    private string[] testAchievementsNames;
    private string[] testLeaderboardsIds;
    private string[] testLeaderboardsNames;
    /// <summary>
    /// Single listener for game service auth results. It is created on the first login attempt and
    /// removed in OnDestroy.
    /// </summary>
    private EventReceiver<ValleRia.Events.Event> m_gameServicesAuthListener;
	#endregion
	#region Methods
	public override void OnKeyBack() {
		Scenes.Instance.PopScene();
    }
    void Start()
    {
        // The auth lists must exist before UpdateAll, because the auth button updates index into
        // them.
        InitAuthLists();

        // The XP offset starts at 1 so the first grant targets the level just above the current
        // one.
        m_nextLevelOffsetForFakeXP = 1;
        m_currentAuthMethodIndex = 0;
        m_currentAuthUUIDIndex = 0;
        m_offerIndex = 0;

        // The name arrays must be loaded before UpdateAll, because the achievement and leaderboard
        // labels index into them.
        InitAchievementsAndLeaderboards();

        UpdateAll();

        // Taken after UpdateAll so the first UserTokenApplied event is compared against the token
        // active when the panel opened.
        m_prevUserToken = Luminus.Instance.UserToken;

        // Registers this panel for notify; both registrations are undone in OnDestroy.
        LuminusDispatchProxy.Instance.AddListener(this);
        EnergyMgr.AddListener(this);

        string gps = "GooglePlayServices";


		GooglePlayClient client = (SW.GameServices.GetManagerByID(gps) as GooglePlayClient);
    }

    void InitAchievementsAndLeaderboards()
    {
        testAchievementsIds = ZENLALIAAchievements.instance.GetAllAchievementIDs();
        testAchievementsNames = ZENLALIAAchievements.instance.GetAllAchievementNames();
        testLeaderboardsIds = ZENLALIALeaderboards.instance.GetAllLeaderboardIDs();
        testLeaderboardsNames = ZENLALIALeaderboards.instance.GetAllLeaderboardNames();
    }

    void OnDestroy()
    {
        // Mirrors the registrations made in Start, so a destroyed panel no longer gets notify
        // calls.
        LuminusDispatchProxy.Instance.RemoveListener(this);
        EnergyMgr.RemoveListener(this);
        // The auth listener exists only if a game network login was tried from this panel.
        if (m_gameServicesAuthListener != null)
        {
            SW.GameServices.RemoveListener(m_gameServicesAuthListener);
            m_gameServicesAuthListener = null;
        }
    }

    private void InitAuthLists()
    {
        m_authMethods = new List<string>
        {
            AUTH_AUTO,
            AUTH_FACEBOOK,
            AUTH_GOOGLE_SIGNIN,
            AUTH_GAMECENTER
        };

        m_authUUIDs = new Dictionary<string, List<string>>();
        // The auto method has only the placeholder "-", because Luminus.Instance.Login takes no
        // UUID.
        m_authUUIDs.Add(AUTH_AUTO, new List<string> { "-" });

        int maxUUIDs = 40;

        // The null first entry selects a real login with Facebook; the loop then adds 40 fake IDs
        // fb-0, fb-100, ... fb-3900, so the list holds 41 entries.
        List<string> facebookIDs = new List<string> { null };
        for (int i = 0; i < maxUUIDs; ++i)
        {
            facebookIDs.Add(string.Format("fb-{0}", i * 100));
        }

        m_authUUIDs.Add(AUTH_FACEBOOK, facebookIDs);

        // Same layout as the Facebook list: a null real-account entry followed by gsi-0 to
        // gsi-3900.
        List<string> googleSigninIDs = new List<string> { null };
        for (int i = 0; i < maxUUIDs; ++i)
        {
            googleSigninIDs.Add(string.Format("gsi-{0}", i * 100));
        }

        m_authUUIDs.Add(AUTH_GOOGLE_SIGNIN, googleSigninIDs);

        // No null entry here, so Game Center always logs in with one of the 40 fake IDs and never
        // reaches a real-account branch.
        List<string> gameCenterIDs = new List<string>();
        for (int i = 0; i < maxUUIDs; ++i)
        {
            gameCenterIDs.Add(string.Format("gc-{0}", i * 100));
        }

        m_authUUIDs.Add(AUTH_GAMECENTER, gameCenterIDs);
    }

    /// <summary>
    /// Redraws every label from the current state. It runs from Start and again after a Luminus
    /// cache reset, when most values may have changed.
    /// </summary>
    private void UpdateAll()
    {
        UpdateTokensText();
        UpdatePerkPointsText();
        SetDevGameMenuText();
        SetHideDevMenuText();
        SetForceGraphicsText();
        UpdateAutoPlayLabel();
        SetResourceButtons();
        SetDailyRewardText();
        UpdateLevelXPText();
        UpdateEnergyText();

        UpdateAchievementLabel();
        UpdateLeaderboardLabel();
        UpdateGamingNetworkLabel();
        UpdateScoreAmountLabel();
        UpdateFTUEButton();
        UpdateDifficultyButtons();
        UpdateDailyBoostAvailabilityButton();
        UpdateForcedLuminusTokenProfileButton();
        UpdateAuthMethodCycleButton();
        UpdateAuthUserCycleButton();
        UpdateLogoutButton();
        UpdateOffers();
        UpdateMetrics();
        UpdateVouchers();
    }

    private void SetResourceButtons()
    {
        // Each button's label text is the resource ID, so the colour reflects that resource's own
        // state.
        foreach (var obj in resourcesButtons)
        {
            SetResourceButtonColor(obj);
        }
    }

    private void SetDailyRewardText()
    {
        // Day 0 means the test is off; days 1 to 7 are shown as "Day N".
        dailyRewardButton.text = "DailyReward test: " + (Developer.instance.dailyRewardDay > 0 ? "Day " + Developer.instance.dailyRewardDay : "Disabled");
    }

    public void DailyRewardDebug()
    {
        // Cycles through 0,1,...,7 and back to 0; for example, pressing at day 7 sets 8, which
        // wraps to 0 and shows "Disabled".
        Developer.instance.dailyRewardDay ++;
        if (Developer.instance.dailyRewardDay > 7)
            Developer.instance.dailyRewardDay = 0;
        SetDailyRewardText();
    }

    private void SetResourceButtonColor(GameObject obj)
    {
        // The resource ID is read from the button's child label, so the label text must match a
        // Luminus resource name.
        var packageID = obj.GetComponentInChildren<UILabel>().text;
        // Active resources get a white button and inactive ones a grey button, based on the same
        // rule the toggle uses.
        if (IsResourceConsideredActive(packageID))
        {
            obj.GetComponent<UIButton>().defaultColor = Color.white;
        }
        else
        {
            obj.GetComponent<UIButton>().defaultColor = Color.gray;
        }
    }

    public void UnlockableBtnPressed(GameObject obj)
    {
        var packageID = obj.GetComponentInChildren<UILabel>().text;

        // The action is chosen from the current state before anything changes; for expiring
        // features it only opens a confirmation panel, so the real change happens later.
        HandleResourceAction(packageID, GetResourceToggleAction(packageID));

        // Immediate recolour for non-consumables. Expiring features are recoloured again in their
        // confirmation callbacks once the user answers.
        SetResourceButtonColor(obj);
    }

    public void LauchGame(GameObject obj)
    {
        var level = obj.GetComponentInChildren<UILabel>().text;

        print("Launching " + level + " from dev panel...");
        Load(level);
    }

    public void ClearStorage()
    {
        // Clears both the SW storage and the per-device file storage registered as
        // "filebased_storage_per_device".
        SW.Storage.Clear();
        ServicesByID.GetService<IPersistentStorage>("filebased_storage_per_device").Clear();
        ShowGenericAlert("Local persistent storage cleared.");
    }

    public void SetDailyBoostFakeComplete()
    {
        // The fake date is written only when no daily boost date metric is stored yet; an existing
        // value is left unchanged.
        bool dailyBoostByGameMetrics = Luminus.Instance.GameMetricsMgr.HasMetric<int>("daily_boost_last_played_date");
        
        if (!dailyBoostByGameMetrics)
        {
            // Stores a Unix timestamp from three days ago as a string, with REPLACE, so the last
            // daily boost counts as well in the past.
            ZENLALIALumHelper.Instance.UpdateMetric(MetricModifyAction.REPLACE, "daily_boost_last_played_date", DateUtils.GetUNIXTimestamp(DateTime.Now - TimeSpan.FromDays(3)).ToString());
            ShowGenericAlert("A fake date has been now set as the last date of Daily Boost.");
        }
        
    }

    private void SetForceGraphicsText()
    {
        // The folder name for the forced resolution is shown, except when it reads "NONE" in any
        // case, which is shown as "Default".
        forceGraphicsLabel.text = ("Graphics: " + (ResolutionHelper.GetTextureResolutionFolder((ResolutionHelper.textureResolution)forceGraphics).ToUpper() == "NONE" ? "Default" : ResolutionHelper.GetTextureResolutionFolder((ResolutionHelper.textureResolution)forceGraphics)));
    }

    private void OnResourceUnlockedCustom(string _resourceID)
    {
        // An energy extension resets energy with the current refill delays and then refills it, so
        // the new capacity is shown at once.
        if (_resourceID == "EnergyExtension")
        {
            EnergyMgr.Reset(ZENLALIALumHelper.Instance.GetEnergyRefillDelays());
            EnergyMgr.Refill();
            UpdateEnergyText();
        }
        else if (_resourceID.ToLower().Contains("itempack"))
        {
            ItemManager.instance.ReloadItems();
        }
    }

    /// <summary>
    /// Static, so the forced graphics choice is shared by all panel instances for the life of the
    /// process.
    /// </summary>
    private static int forceGraphics = 0;
    public void OnForceGraphics()
    {
        // Cycles through values 0, 1 and 2, cast to ResolutionHelper.textureResolution; pressing
        // at 2 wraps to 0.
        forceGraphics++;

        if (forceGraphics > 2)
        {
            forceGraphics = 0;
        }

        ResolutionHelper.SetForceGraphicsTo((ResolutionHelper.textureResolution)forceGraphics);
        SetForceGraphicsText();
    }

    public void SetLang(GameObject obj)
    {
        var lang = obj.GetComponentInChildren<UILabel>().text;

        // The alert is built before the change, so it can show both the new and the previous
        // language.
        ShowGenericAlert("Words language set to \"" + lang + "\" (was \"" + TextManager.GetCurrentWordsLanguage() + "\")");
        TextManager.SetCurrentWordsLang(lang);
    }

    void Load(string level)
    {
        // Shows the loading overlay before switching to FreePlayMenuScene; the level argument is
        // only printed by LauchGame.
        ShowLoadingGears();
        ShowLoadingBG(0.7f);
        Scenes.Instance.GoToScene("FreePlayMenuScene", null);
    }

    public void AddTokens()
    {
        // Adds tokensAmount (1000) of the default virtual currency; SubstractTokens passes the
        // negated amount to the same call.
        Luminus.Instance.UserStateMgr.AddResourceCount(AppCommon.GetDefaultVirtualCurrency(), tokensAmount);
        UpdateTokensText();
    }

    public void SubstractTokens()
    {
        Luminus.Instance.UserStateMgr.AddResourceCount(AppCommon.GetDefaultVirtualCurrency(), -tokensAmount);
        UpdateTokensText();
    }

    public void AddXPToNextLevel()
    {
        // Works out the XP needed for the level m_nextLevelOffsetForFakeXP above the current one.
        int currLevel = ServicesByType.GetService<IProgressStatsProvider>().Level;
        int nextLevel = currLevel + m_nextLevelOffsetForFakeXP;
        int targetXP = ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().GetXPAtLevel(nextLevel);

        // GetXPAtLevel returns int.MaxValue when no such level exists, so the level before it is
        // reported as the maximum.
        if (targetXP == int.MaxValue)
        {
            ShowGenericAlert(string.Format("You have reached the maximum level (Level {0})", nextLevel - 1));
            return;
        }

        // Targets one XP below the threshold. For example, at level 5 with offset 1 and 1000 XP
        // needed for level 6, the target is 999; with 850 XP now, 149 is added.
        --targetXP;
        int currentXP = ServicesByType.GetService<IProgressStatsProvider>().XP;
        // The difference is applied as a delta; if current XP is already above the target, it is
        // negative and XP goes down to the target.
        int xpToAdd = targetXP - currentXP;
        Luminus.Instance.UserStateMgr.AddResourceCount("xp", xpToAdd);

        ShowGenericAlert(string.Format("XP is now {0}, just before Level {1}", targetXP, nextLevel));
        // The next press aims one level higher, and UpdateLevelXPText shows that new target.
        ++m_nextLevelOffsetForFakeXP;

        UpdateLevelXPText();
    }

    public void AddPerkPoints()
    {
        // Perk points change one at a time through the "perk_points" resource; the subtract
        // handler passes -1.
        Luminus.Instance.UserStateMgr.AddResourceCount("perk_points", 1);
        UpdatePerkPointsText();
    }

    public void SubstractPerkPoints()
    {
        Luminus.Instance.UserStateMgr.AddResourceCount("perk_points", -1);
        UpdatePerkPointsText();
    }

    public void ClearLuminusCache()
    {
        // Removes the whole "lum" folder under the persistent data path, along with everything in
        // it.
        string luminusFolder = System.IO.Path.Combine(Application.persistentDataPath, "lum");
        if (Directory.Exists(luminusFolder))
        {
            Directory.Delete(luminusFolder, true);
        }

        // The one-shot listener is registered before the content request, so the UserStateChange
        // that answers it is not missed; it redraws the whole panel.
        EventReceiver<UserStateChange>.ListenOnce(Luminus.Instance, ev =>
        {
            ShowGenericAlert("Luminus cache has now been reset!");
            UpdateAll();
        });

        Luminus.Instance.RequestStandardUserContent();
        // Shown at once; a second alert comes from the listener when the refreshed state arrives.
        ShowGenericAlert("Resetting the Luminus cache...");
    }

    void UpdateTokensText()
    {
        var currentTokens = Luminus.Instance.UserStateMgr.GetResourceCount(AppCommon.GetDefaultVirtualCurrency());
        tokens.text = currentTokens + " Tokens";
    }

    void UpdateLevelXPText()
    {
        var currLevel = ServicesByType.GetService<IProgressStatsProvider>().Level;
        // Uses the same offset as AddXPToNextLevel, so the label names the level the next press
        // will aim at.
        var nextLevel = currLevel + m_nextLevelOffsetForFakeXP;
        levelXP.text = ("XP to just before Level " + nextLevel);
    }

    void UpdatePerkPointsText()
    {
        var perkPointsCount = Luminus.Instance.UserStateMgr.GetResourceCount("perk_points");
        perkPoints.text = perkPointsCount + " Perk Points";
    }

    public void ToggleGameDevMenu()
    {
        Developer.instance.testIngameMenu = !Developer.instance.testIngameMenu;
        SetDevGameMenuText();
    }

    void SetDevGameMenuText()
    {
        devMenuText.text = "In-Game test menu: " + Developer.instance.testIngameMenu;
    }

    public void ToggleHidedDevMode()
    {
        // Turning the hide flag on or off always switches the in-game test menu off and redraws
        // its label as well.
        Developer.instance.SetHideDevMode(! Developer.instance.GetHideDevMode());
        SetHideDevMenuText();

        Developer.instance.testIngameMenu = false;
        SetDevGameMenuText();
    }

    void SetHideDevMenuText()
    {
        hideDevModeText.text = Developer.instance.GetHideDevMode() ? "Dev mode is disabled" : "Disable the dev mode";
    }

    public void ToggleGamePackage(GameObject obj)
    {
        var packageID = obj.GetComponentInChildren<UILabel>().text;

        // Toggles ownership by setting the count to 0 or 1, not by adding or subtracting, so
        // repeated presses only flip the state.
        if (Luminus.Instance.UserStateMgr.HasResource(packageID))
        {
            Luminus.Instance.UserStateMgr.SetResourceCount(packageID, 0);
        }
        else
        {
            Luminus.Instance.UserStateMgr.SetResourceCount(packageID, 1);
        }
    }

    public void ToggleItemPackage(GameObject obj)
    {
    }

    public void AddAutoPlay()
    {
        // The auto play component is attached and configured before the scene changes to MainMenu.
        AutoPlayTests a = GraphicLayer.ins.gameObject.AddComponent<AutoPlayTests>();
        a.SetRounds(autoPlayRounds);
        a.SetExtraRoundDuration(autoPlayTime);

        Scenes.Instance.GoToScene("MainMenu", null);
    }

    public void AutoPlayAddTime()
    {
        // Steps of 0.1 seconds with no lower bound; the label shows two decimals.
        autoPlayTime += 0.1f;
        UpdateAutoPlayLabel();
    }

    public void AutoPlaySubsTime()
    {
        autoPlayTime -= 0.1f;
        UpdateAutoPlayLabel();
    }

    public void AutoPlayAddRound()
    {
        autoPlayRounds++;
        UpdateAutoPlayLabel();
    }

    public void AutoPlaySubsRound()
    {
        // Rounds cannot go below 1.
        if (autoPlayRounds > 1) autoPlayRounds--;
        
        UpdateAutoPlayLabel();
    }

    void UpdateAutoPlayLabel()
    {
        autoPlayLabel.text = "AutoPlay" + "\n" + "[rounds: " + autoPlayRounds + "] [extra time:" + autoPlayTime.ToString("F2") + "]";
    }

    public void AddEnergy()
    {
        EnergyMgr.Add(energyAmount);
        UpdateEnergyText();
    }

    public void ConsumeEnergy()
    {
        EnergyMgr.Consume(energyAmount);
        UpdateEnergyText();
    }

    void UpdateEnergyText()
    {
        // Also refreshed by notify on "EnergyUpdate" events, so changes made elsewhere show here.
        energy.text = EnergyMgr.Energy + " Energy Units";
    }

    private IEnergyMgr EnergyMgr
    {
        // Resolved on every access, so a replaced IEnergyMgr service is picked up without caching.
        get
        {
            return ServicesByType.GetService<IEnergyMgr>();
        }
    }

    public void CycleOffers()
    {
        // Wraps to 0 past the last offer name returned by AllOfferNames.
        m_offerIndex++;
        if (m_offerIndex >= AllOfferNames.Count)
        {
            m_offerIndex = 0;
        }

        UpdateOffers();
    }

    public void ActivateCurrentOffer()
    {
        var offerNames = AllOfferNames;
        // With no offers, the alert is shown and no index is used.
        if (offerNames.Count == 0)
        {
            ShowGenericAlert("No offers found in resources.");
            return;
        }

        var currentOfferID = offerNames[m_offerIndex];
        // An already active offer is only reported and not activated a second time.
        bool currentOfferIsAlreadyActive = ServicesByType.GetService<IOfferMgr>().IsOfferActive(currentOfferID);

        if (currentOfferIsAlreadyActive)
        {
            ShowGenericAlert("Offer already active: " + currentOfferID);
            return;
        }

        // Activation runs only if the user accepts the panel; the offer ID is captured by the
        // callback when the panel is built.
        var startHandlerAction = ActionFactory.CreateShowConfirmationPanel(string.Format("Do you want to activate offer '{0}'? This action cannot be undone.", currentOfferID), "Activate", "Cancel", string.Empty, n =>
        {
            if (n.accepted)
            {
                ZENLALIAPromoCampaigns.Instance.ActivateOfferNow(currentOfferID);
            }
        }, null);

        startHandlerAction.Execute();
    }

    void UpdateOffers()
    {
        // "-" is shown when no offer resources exist; the activity check is then made for "-".
        string offerName = "-";
        string activateButtonName = "Activate now...";
        var offerNames = AllOfferNames;
        if (offerNames.Count > 0)
        {
            offerName = offerNames[m_offerIndex];
        }

        var cycleOfferBtnLabel = cycleOffersButton.GetComponentInChildren<UILabel>();
        // Underscores are shown as hyphens on the button labels for offers, metrics and vouchers.
        cycleOfferBtnLabel.text = offerName.Replace("_", "-");

        bool currentOfferIsAlreadyActive = ServicesByType.GetService<IOfferMgr>().IsOfferActive(offerName);

        if (currentOfferIsAlreadyActive)
        {
            activateButtonName = "-already active-";
        }
        
        var activateOfferBtnLabel = activateCurrentOfferButton.GetComponentInChildren<UILabel>();
        activateOfferBtnLabel.text = activateButtonName;
    }

    private IList<string> AllOfferNames
    {
        get
        {
            // Re-queried on every access from the resources that have the "offer" trait, so the
            // list follows the current Luminus content.
            return Luminus.Instance.ResourceMgr.GetResourcesByTrait("offer").ConvertAll(item => item.Name);
        }
    }

    public void CycleMetrics()
    {
        m_metricIndex++;
        if (m_metricIndex >= m_metrics.Count)
        {
            m_metricIndex = 0;
        }

        UpdateMetrics();
    }

    public void DecreaseMetricValue()
    {
        ModifyCurrentMetricValue(false);
    }

    public void IncreaseMetricValue()
    {
        ModifyCurrentMetricValue(true);
    }

    private void ModifyCurrentMetricValue(bool _increase)
    {
        // The metric config sets the value type, and the step is cast to match. For example,
        // total_games at 4 with step 1 becomes 5 on increase and 3 on decrease.
        var metric = CurrentMetric;
        var currentVal = CurrentMetricValue;

        if (metric.ValueType == typeof(int))
        {
            var val = (int)currentVal;
            var step = (int)metric.Step * (_increase ? 1 : -1);

            // The new absolute value is written with AddMetric; the config's Min and Max are not
            // applied here.
            Luminus.Instance.GameMetricsMgr.AddMetric(metric.Name, val + step);
        }
        else if (metric.ValueType == typeof(float))
        {
            var val = (float)currentVal;
            var step = (float)metric.Step * (_increase ? 1 : -1);

            Luminus.Instance.GameMetricsMgr.AddMetric(metric.Name, val + step);
        }

        // Refreshes the label from the stored metric, so it shows what was actually written.
        UpdateMetrics();
    }

    private void UpdateMetrics()
    {
        var metric = CurrentMetric;
        metricIDButton.GetComponentInChildren<UILabel>().text = metric.Name.Replace("_", "-");
        metricLabel.text = CurrentMetricValue.ToString();
    }

    private MetricConfig CurrentMetric
    {
        get
        {
            return m_metrics[m_metricIndex];
        }
    }

    private object CurrentMetricValue
    {
        get
        {
            var config = CurrentMetric;
            var metric = config.Name;

            if (config.ValueType == typeof(int))
            {
                // A missing metric reads as 0 (or 0f) through the default passed to GetMetric.
                return Luminus.Instance.GameMetricsMgr.GetMetric(metric, 0);
            }

            if (config.ValueType == typeof(float))
            {
                return Luminus.Instance.GameMetricsMgr.GetMetric(metric, 0f);
            }

            // Other value types give null, which ModifyCurrentMetricValue never reaches because it
            // handles only int and float.
            return null;
        }
    }

    public void CycleVoucherIDs()
    {
        m_voucherIDIndex++;
        if (m_voucherIDIndex >= m_voucherIDs.Count)
        {
            m_voucherIDIndex = 0;
        }

        UpdateVouchers();
    }

    public void DecreaseVoucherCount()
    {
        ModifyCurrentVoucherValue(false);
    }

    public void IncreaseVoucherCount()
    {
        ModifyCurrentVoucherValue(true);
    }

    public void CycleVoucherMgrs()
    {
        m_voucherMgrIndex++;
        if (m_voucherMgrIndex >= m_voucherMgrs.Count)
        {
            m_voucherMgrIndex = 0;
        }

        UpdateVouchers();
    }

    private void ModifyCurrentVoucherValue(bool _increase)
    {
        // The voucher resource ID is mapped to its feature, because the managers count vouchers by
        // feature.
        var resourceID = CurrentVoucher;
        var val = CurrentVoucherValue;
        var feature = ZENLALIAConsts.GetFeatureByVoucherResource(resourceID);
        var voucherMgr = CurrentVoucherMgr;

        if (_increase)
        {
            // The Luminus-based manager is raised by adding one to the user-state resource itself;
            // the in-memory one is given a voucher through AddVoucher.
            if (voucherMgr is LumBasedVoucherMgr)
            {
                Luminus.Instance.UserStateMgr.AddResourceCount(resourceID, 1);
            }
            else
            {
                voucherMgr.AddVoucher(feature);
            }
        }
        else
        {
            // Every decrease goes through the selected manager's ConsumeVoucher, whatever its
            // kind.
            voucherMgr.ConsumeVoucher(feature);
        }

        UpdateVouchers();
    }

    private void UpdateVouchers()
    {
        // Shows the voucher ID, the count held by the selected manager and that manager's ID.
        voucherIDButton.GetComponentInChildren<UILabel>().text = CurrentVoucher.Replace("_", "-");
        voucherLabel.text = CurrentVoucherValue.ToString();
        voucherMgrButton.GetComponentInChildren<UILabel>().text = CurrentVoucherMgrID.Replace("_", "-");
    }

    private string CurrentVoucher
    {
        get
        {
            return m_voucherIDs[m_voucherIDIndex];
        }
    }

    private string CurrentVoucherMgrID
    {
        get
        {
            return m_voucherMgrs[m_voucherMgrIndex];
        }
    }

    private IFeatureVoucherMgr CurrentVoucherMgr
    {
        get
        {
            var mgrID = CurrentVoucherMgrID;
            // The manager is resolved by ID on every access, using the string from m_voucherMgrs.
            return ServicesByID.GetService<IFeatureVoucherMgr>(mgrID);
        }
    }

    private int CurrentVoucherValue
    {
        get
        {
            var feature = ZENLALIAConsts.GetFeatureByVoucherResource(CurrentVoucher);
            return CurrentVoucherMgr.GetTotalVouchers(feature);
        }
    }

    void UpdateGamingNetworkLabel()
    {
        string prepender = string.Empty;

        // On Windows Phone the label is left as it is; elsewhere it offers sign out or log in
        // depending on the auth state.
        if (SW.CurrentPlatform != PlatformConsts.Platform.WINDOWS_PHONE)
        {
            if (SW.GameServices.GetManagerByID(DefaultGamingNetwork).IsAuthenticated())
            {
                prepender = "Sign out from ";
            }
            else
            {
                prepender = "Log in to ";
            }

            gamingNetworkLabel.text = prepender + DefaultGamingNetwork;
        }
    }

    void UpdateAchievementLabel()
    {
        // The selected indexes point into the name arrays, which line up with the ID arrays loaded
        // in InitAchievementsAndLeaderboards.
        gamingNetworkAchievementLabel.text = "Unlock achievment " + testAchievementsNames[achievementSelected];
    }

    void UpdateLeaderboardLabel()
    {
        gamingNetworkLeaderboardLabel.text = "Open board " + testLeaderboardsNames[leadeboardSelected];
    }

    void UpdateScoreAmountLabel()
    {
        gamingNetworkScoreToAddLabel.text = "Send " + testScore + " to LB " + testLeaderboardsNames[leadeboardSelected];
    }

    public void ScoreIncrease()
    {
        // The test score moves in steps of 100 with no bound, so it can go negative.
        testScore += 100;
        UpdateScoreAmountLabel();
    }

    public void ScoreDecrease()
    {
        testScore -= 100;
        UpdateScoreAmountLabel();
    }

    public void LeaderboardIncrease()
    {
        // Wraps forward; for example, with 3 boards and index 2, the increment gives 3 and 3 % 3
        // is 0.
        leadeboardSelected = Mathf.Abs(++leadeboardSelected % testLeaderboardsIds.Length);
        UpdateLeaderboardLabel();
        UpdateScoreAmountLabel();
    }

    public void LeaderboardDecrease()
    {
        leadeboardSelected--;
        if (leadeboardSelected < 0)
        {
            // Wraps backward from 0 to the last board.
            leadeboardSelected = testLeaderboardsIds.Length - 1;
        }
        UpdateLeaderboardLabel();
        UpdateScoreAmountLabel();
    }

    public void AchievementIncrease()
    {
        // Same forward wrap as the leaderboard index, over the achievement ID array.
        achievementSelected = Mathf.Abs(++achievementSelected % testAchievementsIds.Length);
        UpdateAchievementLabel();
    }

    public void AchievementDecrease()
    {
        achievementSelected--;
        if (achievementSelected < 0)
        {
            achievementSelected = testAchievementsIds.Length - 1;
        }
        UpdateAchievementLabel();
    }

    public void OpenSelectedLeaderboard()
    {
        // The index is shared by the name and ID arrays, so the board shown on the label is the
        // one that opens.
        SW.GameServices.Leaderboards.PresentOnScreen(testLeaderboardsIds[leadeboardSelected]);
    }

    public void OpenAchievements()
    {
        SW.GameServices.Achievements.PresentAchievementsOnScreen();
    }

    public void UnlockAchievement()
    {
        ZENLALIAAchievements.instance.UnlockAchievement(testAchievementsIds[achievementSelected]);
    }

    public void ScoreToLeaderboard()
    {
        // Submits the current test score to the selected board as it stands.
        SW.GameServices.Leaderboards.SubmitTo(testLeaderboardsIds[leadeboardSelected], testScore);
    }

    public void GameNetworkLoginButton()
    {
        // The current auth state decides whether this press authenticates or signs out.
        bool userIsAuthenticated = SW.GameServices.GetManagerByID(DefaultGamingNetwork).IsAuthenticated();
        ShowGenericAlert("User " + (userIsAuthenticated ? " is authenticated " : "is NOT authenticated") + "in " + DefaultGamingNetwork);

        if (!userIsAuthenticated)
        {
            ShowGenericAlert("Authenticating user to " + DefaultGamingNetwork);

            // The loading overlay stays up until the auth result event arrives in the listener
            // below.
            GraphicLayer.ins.ShowLoadingBG(0.7f);
            GraphicLayer.ins.ShowLoadingGears();
            SW.GameServices.GetManagerByID(DefaultGamingNetwork).AuthenticatePlayer();
            
            // A single auth listener is kept per panel and removed when the panel is destroyed.
            if (m_gameServicesAuthListener == null)
            SW.GameServices.AddListener(m_gameServicesAuthListener = new EventReceiver<ValleRia.Events.Event>((_ev) =>
            {
                // Other events from the game services are ignored; only the auth result clears the
                // overlay and shows the translated outcome.
                if (_ev.type == "GameServiceAuthResult")
                {
                    GraphicLayer.ins.HideLoadingBG();
                    GraphicLayer.ins.ClearLoadingGears();
                    bool success = ((GameServiceAuthResult)_ev).Success;
                    string key = success ? "msgGamingServicesAuthenticationSuccess" : "msgGamingServicesAuthenticationFailure";
                    // The panel is attached to this scene's game object.
                    GenericPanel.CreateNotificationPanel(TextManager.Translate(key), TextManager.Translate("btnOK"), null, gameObject);
                    UpdateGamingNetworkLabel();
                }
            }));
        }
        else
        {
            // Signing out happens at once, so the label refresh after the branch already shows the
            // new state.
            SW.GameServices.GetManagerByID(DefaultGamingNetwork).SignOut();
            ShowGenericAlert("User signed out from " + DefaultGamingNetwork);
        }

        // Runs right after authentication starts too, before any result; the listener refreshes
        // the label again when the result arrives.
        UpdateGamingNetworkLabel();
    }

    private void UpdateFTUEButton()
    {
        var ftueService = ServicesByType.GetService<IFTUEProvider>();
        // Any provider other than StandardFTUE is shown as "Disabled".
        string ftueState = ftueService is StandardFTUE ? "Enabled" : "Disabled";

        ftueButton.GetComponentInChildren<UILabel>().text = ftueState;
    }

    private void UpdateDifficultyButtons()
    {
        var currentDifficulty = ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType.ToString();

        difficultyButton.GetComponentInChildren<UILabel>().text = currentDifficulty;
    }

    private void UpdateDailyBoostAvailabilityButton()
    {
        string state = "--invalid--";

        var provider = ServicesByType.GetService<IDailyBoostAvailabilityProvider>();

        // The provider's concrete type gives the policy; a provider of neither known type is shown
        // as "--invalid--".
        if (provider is DailyBoostAvailabilityProvider)
        {
            state = "Once per day";
        }
        else if (provider is ConstDailyBoostAvailabilityProvider)
        {
            var constProvider = provider as ConstDailyBoostAvailabilityProvider;
            if (constProvider.IsDailyBoostAvailable)
            {
                state = "Always allow";
            }
            else
            {
                state = "Always deny";
            }
        }

        dailyBoostAvailButton.GetComponentInChildren<UILabel>().text = state;
    }

    private void UpdateDailyBoostUnlockedButton()
    {
        string state;

        var provider = ServicesByType.GetService<ModifiableFeatureAccessProvider>();

        if (provider.IsDailyBoostAccessible)
        {
            state = "Always unlocked";
        }
        else
        {
            state = "FB login required";
        }

        dailyBoostUnlockedButton.GetComponentInChildren<UILabel>().text = state;
    }

    private void UpdateForcedLuminusTokenProfileButton()
    {
        string state = "Default Device ID";

        // Random tokens take priority over the token list when both settings are on in developer
        // mode.
        if (SW.AppHelper.DeveloperMode && AppConfig.UseRandomLuminusToken)
        {
            state = "Random Device ID";
        }
        else if (SW.AppHelper.DeveloperMode && AppConfig.UseLuminusTokenFromList)
        {
            // The stored index is the one ApplyNextFixedProfile writes; 0 is used when nothing is
            // stored.
            int forcedIndex = SW.Storage.Get<int>("forced_device_id_index", 0);
            state = string.Format("Custom Profile {0}", forcedIndex);
        }

        forcedLuminusTokenButton.GetComponentInChildren<UILabel>().text = state;
    }

    private void UpdateAuthMethodCycleButton()
    {
        var method = m_authMethods[m_currentAuthMethodIndex];
        // Capitalises only the first character, so "game_center" is shown as "Game_center".
        authMethodCycleButton.GetComponentInChildren<UILabel>().text = "Method: " + method.Substring(0, 1).ToUpper() + method.Substring(1);
    }

    private void UpdateAuthUserCycleButton()
    {
        var method = m_authMethods[m_currentAuthMethodIndex];
        var list = m_authUUIDs[method];
        // The null real-account entry is shown as "real account".
        string uuid = list[m_currentAuthUUIDIndex] ?? "real account";
        authUserCycleButton.GetComponentInChildren<UILabel>().text = uuid;
    }

    private void UpdateLogoutButton()
    {
        var method = m_authMethods[m_currentAuthMethodIndex];
        // The auto method has no logout label, shown as "-".
        string label = method == AUTH_AUTO ? "-" : "Logout: " + method.Substring(0, 1).ToUpper() + method.Substring(1);
        logoutButton.GetComponentInChildren<UILabel>().text = label;
    }

    public void FTUEBtnPressed(GameObject obj)
    {
        var ftueService = ServicesByType.GetService<IFTUEProvider>();
        IFTUEProvider newFTUEProvider;

        // Flips between StandardFTUE and NoopFTUE by registering a new instance under
        // IFTUEProvider, replacing the old service.
        if (ftueService is StandardFTUE)
        {
            newFTUEProvider = new NoopFTUE();
        }
        else
        {
            newFTUEProvider = new StandardFTUE();
        }

        ServicesByType.AddService(typeof(IFTUEProvider), newFTUEProvider);
        UpdateFTUEButton();
    }

    public void DifficultyBtnPressed(GameObject obj)
    {
        int diffIndex = (int)ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType;
        int maxDifficulties = Enum.GetNames(typeof(PlayDifficultyType)).Length;
        // Moves to the next enum value and wraps, which assumes PlayDifficultyType values run from
        // 0 to count-1; with 3 values, index 2 goes to 0.
        diffIndex = (diffIndex + 1) % maxDifficulties;

        var currentDifficulty = (PlayDifficultyType)diffIndex;

        ServicesByType.GetService<IPlayDifficultyTypeProvider>().CurrentPlayDifficultyType = currentDifficulty;
        
        UpdateDifficultyButtons();
    }

    public void DailyBoostAvailBtnPressed(GameObject obj)
    {
        // OncePerDay is also the fallback when the current provider is of neither known type.
        DailyBoostAvailabilityProviderPolicy policy = DailyBoostAvailabilityProviderPolicy.OncePerDayByLuminus;
        var provider = ServicesByType.GetService<IDailyBoostAvailabilityProvider>();

        //Mathematically, we need 2 categories. 3 states = (on,off),(off,off),(off,on). 
        //We need to cycle trough the diferent states, hence the ifs
        if (provider is DailyBoostAvailabilityProvider)
        {
            // Cycle order: once per day, then always allow, then always deny, then back to once
            // per day.
            policy = DailyBoostAvailabilityProviderPolicy.AlwaysAllow;
        }
        else if (provider is ConstDailyBoostAvailabilityProvider)
        {
            var constProvider = provider as ConstDailyBoostAvailabilityProvider;
            if (constProvider.IsDailyBoostAvailable)
            {
                policy = DailyBoostAvailabilityProviderPolicy.AlwaysDeny;
            }
            else
            {
                policy = DailyBoostAvailabilityProviderPolicy.OncePerDayByLuminus;
            }
        }

        // A new provider is built for the policy and registered in place of the old one.
        ServicesByType.AddService(typeof(IDailyBoostAvailabilityProvider), DailyBoostAvailabilityProviderFactory.Create(policy));
        UpdateDailyBoostAvailabilityButton();
    }

    public void DailyBoostUnlockedBtnPressed(GameObject obj)
    {
        var provider = ServicesByType.GetService<ModifiableFeatureAccessProvider>();
        // Flips the daily boost feature to the opposite of its current accessibility.
        provider.SetEnabled(GameFeature.DailyBoost, !provider.IsDailyBoostAccessible);
        UpdateDailyBoostUnlockedButton();
    }

    public void ForcedLuminusTokenProfileBtnPressed(GameObject obj)
    {
        ApplyNextFixedProfile(ProfileCycleType.CycleInnerCounter);
    }

    private enum ResourceToggleAction
    {
        AddNonConsumable,
        RemoveNonConsumable,
        HandleActiveExpiringFeature,
        HandleInactiveExpiringFeature
    }

    private ResourceToggleAction GetResourceToggleAction(string _resourceID)
    {
        var resource = Luminus.Instance.GetResource(_resourceID);
        
        // Expiring-access resources are checked first and split by whether the feature is active
        // now; other resources are split by whether they are unlocked.
        if (resource.HasTrait(ContextConsts.kTraitExpiringAccess))
        {
            if (ExpAccessProvider.IsFeatureActive(_resourceID))
            {
                return ResourceToggleAction.HandleActiveExpiringFeature;
            }
            else
            {
                return ResourceToggleAction.HandleInactiveExpiringFeature;
            }
        }

        if (ZENLALIALumHelper.Instance.IsFeatureUnlocked(_resourceID))
        {
            return ResourceToggleAction.RemoveNonConsumable;
        }
        else
        {
            return ResourceToggleAction.AddNonConsumable;
        }
    }

    private bool IsResourceConsideredActive(string _resourceID)
    {
        var action = GetResourceToggleAction(_resourceID);

        // Unlocked non-consumables and active expiring features count as active (white button);
        // the other two actions count as inactive.
        switch (action)
        {
            case ResourceToggleAction.RemoveNonConsumable:
            case ResourceToggleAction.HandleActiveExpiringFeature:
                return true;

            case ResourceToggleAction.AddNonConsumable:
            case ResourceToggleAction.HandleInactiveExpiringFeature:
                return false;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void HandleResourceAction(string _resourceID, ResourceToggleAction _action)
    {
        switch (_action)
        {
            case ResourceToggleAction.AddNonConsumable:
                // Unlocking adds one of the resource; removing calls RemoveResource, whatever the
                // count.
                Luminus.Instance.UserStateMgr.AddResourceCount(_resourceID, 1);
                break;

            case ResourceToggleAction.RemoveNonConsumable:
                Luminus.Instance.UserStateMgr.RemoveResource(_resourceID);
                break;

            case ResourceToggleAction.HandleActiveExpiringFeature:
                HandleActiveExpiringFeature(_resourceID);
                break;

            case ResourceToggleAction.HandleInactiveExpiringFeature:
                HandleInactiveExpiringFeature(_resourceID);
                break;
        }
    }

    private void HandleInactiveExpiringFeature(string _resourceID)
    {
        // Activation waits for the user to accept; the button colours are refreshed in the
        // callback because the state changes only then.
        var startHandlerAction = ActionFactory.CreateShowConfirmationPanel(string.Format("Do you want to activate {0}", StoreUtils.GetProductName(_resourceID)), "Activate", "Cancel", "feature_activation", n =>
        {
            if (n.accepted)
            {
                ActivateExpiringFeature(_resourceID);
                SetResourceButtons();
            }
        }, null);

        startHandlerAction.Execute();
    }

    private void HandleActiveExpiringFeature(string _resourceID)
    {
        // Two panels in a row: the first asks whether to change the expiry, the second picks the
        // new expiry.
        var startHandlerAction = ActionFactory.CreateShowConfirmationPanel(
            TextManager.Translate("name_" + _resourceID) + " is already active. Do you want to modify its expiration date?", "Modify", "Cancel", "feature_activation_modification", n =>
        {
            if (n.accepted)
            {
                var changeExpirationAction = ActionFactory.CreateShowConfirmationPanel(string.Format("When do you want {0} to expire?", StoreUtils.GetProductName(_resourceID)), "Expire now", "Expire soon", "feature_activation_expiration", n2 =>
                {
                    // The accept button here is "Expire now"; declining picks "Expire soon", so
                    // either answer changes the feature.
                    if (n2.accepted)
                    {
                        ExpireFeatureNow(_resourceID);
                    }
                    else
                    {
                        ExpireFeatureSoon(_resourceID);
                    }

                    // Runs after either choice so the button colours match the new state.
                    SetResourceButtons();
                }, null);

                changeExpirationAction.Execute();
            }
        }, null);

        startHandlerAction.Execute();
    }

    private void ActivateExpiringFeature(string _resourceID)
    {
        ExpAccessActivator.ActivateFeature(_resourceID);
    }

    private void ExpireFeatureNow(string _resourceID)
    {
        ExpAccessActivator.DeactivateFeature(_resourceID);
    }

    private void ExpireFeatureSoon(string _resourceID)
    {
        // Activates the feature again with a 60-second duration, so it lapses a minute later.
        ExpAccessActivator.ActivateFeature(_resourceID, TimeSpan.FromSeconds(60));
    }

    private OfflineExpiringAccessProviderActivator ExpAccessActivator
    {
        get
        {
            return ServicesByType.GetService<OfflineExpiringAccessProviderActivator>();
        }
    }

    private IList<string> GetFeaturesByResource(string _resourceID)
    {
        var features = new List<string>();
        // Only "EnergyGenerator" maps to a feature ("energy"); any other ID gives an empty list.
        if (_resourceID == "EnergyGenerator")
        {
            features.Add("energy");
        }

        return features;
    }

    public void ForcedLuminusTokenProfileBatchCycleBtnPressed(GameObject obj)
    {
        ApplyNextFixedProfile(ProfileCycleType.CycleBatch);
    }

    private enum ProfileCycleType
    {
        CycleBatch,
        CycleInnerCounter
    }

    private void ApplyNextFixedProfile(ProfileCycleType _cycleType)
    {
        // Profile cycling needs both developer mode and the token list setting; otherwise it only
        // shows an alert.
        if (!SW.AppHelper.DeveloperMode || !AppConfig.UseLuminusTokenFromList)
        {
            ShowGenericAlert("Custom profiles are not enabled on this build.");
            return;
        }

        int storedIndex = SW.Storage.Get<int>("forced_device_id_index", 0);
        // Splits the stored index into (batch, position); for example, 123 becomes (2, 23).
        var cycleInfo = GetCustomProfileCycleInfo(storedIndex);

        if (_cycleType == ProfileCycleType.CycleBatch)
        {
            // The batch wraps from 9 to 0 and keeps its position, so 473 becomes 23.
            if (cycleInfo.First < MAX_BATCHES - 1)
            {
                ++cycleInfo.First;
            }
            else
            {
                cycleInfo.First = 0;
            }
        }
        else
        {
            // The position wraps inside the same batch, so 149 becomes 100, and 123 becomes 124.
            if (cycleInfo.Second < MAX_PROFILES_PER_BATCH - 1)
            {
                ++cycleInfo.Second;
            }
            else
            {
                cycleInfo.Second = 0;
            }
        }

        int nextIndex = ComposeCurrentProfile(cycleInfo.First, cycleInfo.Second);
        // The new index is saved in storage; the alert says it takes effect on the next launch.
        SW.Storage.Set("forced_device_id_index", nextIndex);
        UpdateForcedLuminusTokenProfileButton();
        ShowGenericAlert(string.Format("User profile {0} will be applied on next launch", nextIndex));
    }

    private IMutablePair<int, int> GetCustomProfileCycleInfo(int _profileID)
    {
        // The division is already integer division, so Floor only converts the result; 123 / 50 is
        // 2 and 123 % 50 is 23.
        int batchID = (int)Math.Floor((double)(_profileID / MAX_PROFILES_PER_BATCH));
        int innerCnt = _profileID % MAX_PROFILES_PER_BATCH;
        return new MutablePair<int, int>(batchID, innerCnt);
    }

    int ComposeCurrentProfile(int _batchID, int _innerCnt)
    {
        // Inverse of GetCustomProfileCycleInfo: batch 2 and position 23 give 123.
        return _batchID * MAX_PROFILES_PER_BATCH + _innerCnt;
    }

    public void AuthMethodCycleBtnPressed(GameObject obj)
    {
        ++m_currentAuthMethodIndex;

        // The method index wraps first, so the UUID check reads the new method's list; a UUID
        // index past that list's end falls back to 0.
        EnforceValidAuthMethod();
        EnforceValidAuthUUID();

        UpdateAuthMethodCycleButton();
        UpdateLogoutButton();
        UpdateAuthUserCycleButton();
    }

    public void AuthUUIDCycleBtnPressed(GameObject obj)
    {
        // Wraps within the current method's list; for Facebook that covers the null real-account
        // entry and the 40 fake IDs.
        ++m_currentAuthUUIDIndex;

        EnforceValidAuthUUID();
        UpdateAuthMethodCycleButton();
        UpdateAuthUserCycleButton();
    }

    public void LoginPressed(GameObject obj)
    {
        try
        {
            var method = m_authMethods[m_currentAuthMethodIndex];
            // Auto login ignores the UUID list; other methods use the selected UUID.
            if (method == AUTH_AUTO)
            {
                Luminus.Instance.Login();
            }
            else
            {
                var uuid = m_authUUIDs[method][m_currentAuthUUIDIndex];
                // A null UUID picks the platform's real login. Game Center lists hold no null, so
                // they always take the fake-ID path.
                if (uuid == null)
                {
                    if (method == AUTH_FACEBOOK)
                    {
                        LoginWithRealFacebook();
                    }
                    else if (method == AUTH_GOOGLE_SIGNIN)
                    {
                        LoginWithRealGoogleAccount();
                    }
                }
                else
                {
                    // Fake IDs are sent to Luminus as auth method info with the method name and
                    // the selected UUID.
                    LoginWithAuthMethod(new AuthMethodInfo(method, uuid));
                }
            }
        }
        catch (Exception e)
        {
            // Any exception from the login path is logged rather than passed up to the UI
            // callback.
            ValleRia.Logging.Logger.Error("Exception when pressing Login() in dev panel: " + e);
        }
    }

    private void LoginWithAuthMethod(Brimenex.Authentication.AuthMethodInfo _info)
    {
        Luminus.Instance.LoginWithAuthMethod(_info);
    }

    private void LoginWithRealFacebook()
    {
        // A successful Facebook login hands the returned auth info to Luminus; a failure only
        // shows an alert.
        ZENLALIAFacebookHelper.Instance.LoginBasic(
            _info =>
            {
                LoginWithAuthMethod(_info);
            },
            _info =>
            {
                ShowGenericAlert("Facebook login failed");
            });
    }

    private void LoginWithRealGoogleAccount()
    {
        // The success callback does nothing here; only errors are reported in a notification
        // panel.
        ZENLALIAGoogleAccountHelper.Instance.Login(
            () =>
            {
            },
            error =>
            {
                ActionFactory.CreateShowNotificationPanel("Error while signing in with Google: " + error, "OK").Execute();
            });
    }

    public void LogoutPressed(GameObject obj)
    {
        var method = m_authMethods[m_currentAuthMethodIndex];
        // The method name is passed straight to Logout, including "auto" when that method is
        // selected.
        Luminus.Instance.Logout(method);
    }

    public void ResetCloudAuthPressed(GameObject obj)
    {
        // Clearing runs only after confirmation and removes the "te_luminus_authentication" key
        // from cloud storage.
        var startHandlerAction = ActionFactory.CreateShowConfirmationPanel(string.Format("Are you sure you want to reset cloud information? It will reset on all devices of the current {0} account.", SW.CurrentPlatformName), "Reset", "Cancel", string.Empty, n =>
        {
            if (n.accepted)
            {
                SW.CloudStorage.Remove("te_luminus_authentication");
            }
        }, null);

        startHandlerAction.Execute();
    }

    private void EnforceValidAuthMethod()
    {
        if (m_currentAuthMethodIndex >= m_authMethods.Count)
        {
            m_currentAuthMethodIndex = 0;
        }
    }

    private void EnforceValidAuthUUID()
    {
        // Reads the list of the currently selected method, so EnforceValidAuthMethod must run
        // first when the method index changes.
        var method = m_authMethods[m_currentAuthMethodIndex];
        var uuids = m_authUUIDs[method];
        if (m_currentAuthUUIDIndex >= uuids.Count)
        {
            m_currentAuthUUIDIndex = 0;
        }
    }

    private string DefaultGamingNetwork
    {
        get
        {
            // Read on every access, so the ID always comes from the factory's current default.
            return DefaultPlatformFactory.GetDefaultServiceID();
        }
    }

    private IExpiringAccessProvider ExpAccessProvider
    {
        get
        {
            return ServicesByType.GetService<IExpiringAccessProvider>();
        }
    }

    public void notify(ValleRia.Events.Event _event)
    {
        // Only "UserTokenApplied" and "EnergyUpdate" are handled; other event types are ignored.
        if (_event.type == "UserTokenApplied")
        {
            var uta = _event as UserTokenApplied;
            string authenticatedToken = uta.Token.UniqueId;

            // Reports whether the login changed the user, then stores the token so the next event
            // is compared with this one.
            if (authenticatedToken != m_prevUserToken)
            {
                ShowGenericAlert("New user token: " + authenticatedToken);
            }
            else
            {
                ShowGenericAlert("User token is the same as before: " + authenticatedToken);
            }

            m_prevUserToken = authenticatedToken;
        }
        else if (_event.type == "EnergyUpdate")
        {
            UpdateEnergyText();
        }
    }

    /// <summary>
    /// Holds one tweakable metric: its value type is set by which public constructor is used, and
    /// the limits are kept as strings until read.
    /// </summary>
    private class MetricConfig
    {
        private Type m_valueType;
        private string m_name;
        private string m_min;
        private string m_max;
        private string m_step;

        public MetricConfig(string _name, int _min, int _max, int _step)
            : this(typeof(int), _name, _min.ToString(), _max.ToString(), _step.ToString())
        {
        }

        /// <summary>
        /// Float limits are stored with typeof(float) and read back with Convert.ToSingle.
        /// </summary>
        public MetricConfig(string _name, float _min, float _max, float _step)
            : this(typeof(float), _name, _min.ToString(), _max.ToString(), _step.ToString())
        {
        }
        private MetricConfig(Type _type, string _name, string _min, string _max, string _step)
        {
            m_valueType = _type;
            m_name = _name;
            m_min = _min;
            m_max = _max;
            m_step = _step;
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public object Min
        {
            get
            {
                return GetValue(m_min);
            }
        }

        public object Max
        {
            get
            {
                return GetValue(m_max);
            }
        }

        public object Step
        {
            get
            {
                return GetValue(m_step);
            }
        }

        public Type ValueType
        {
            get
            {
                return m_valueType;
            }
        }

        /// <summary>
        /// Converts a stored string to the metric's value type; any type other than int or float
        /// throws ArgumentException.
        /// </summary>
        public object GetValue(object _val)
        {
            if ( m_valueType == typeof(int))
            {
                return Convert.ToInt32(_val);
            }

            if (m_valueType == typeof(float))
            {
                return Convert.ToSingle(_val);
            }

            throw new System.ArgumentException("Invalid metric type: " + m_valueType);
        }
    }
	#endregion
}
