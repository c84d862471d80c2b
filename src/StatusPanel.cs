/*
 * Drives the status bar: the energy area, the player level bar with its pointer, the token counter
 * and the profile picture. Awake reads timing values, builds the token number roller and starts
 * listening for events. Initialize then sets depth, fills every part through Refresh, slides the
 * panel into place and loads the picture. notify redraws the matching part when energy, user
 * state, picture or login events arrive. The energy area shows one of capsules, an eternal heart,
 * a timed pass bar or a free pass bar, depending on the current energy source; the pass bars
 * refresh once a second through a tick interval that RefreshEnergy and Enable(false) remove.
 */
using System;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Flow;
using Brimenex.Events;
using UnityEngine;
using ValleRia.Games;
using ValleRia.Actions;
using ZENLALIA.Scenes;
using ValleRia.Events;
using ValleRia.ExpiringAccess;
using Brimenex.ExpiringAccess;
using ValleRia.Tick;

public class StatusPanel : MonoBehaviour, IEventReceiver
{
    private const string LVL_FRAME_VIP = "lvl-frame_vip";
    private const string LVL_FRAME_VIP_PRESSED = "lvl-frame_vip_d";
    private const string LVL_INDICATOR_VIP = "lvl-indicator-frame_vip";

    public UIWidget[] energyCapsules;
    public UILabel levelLabel;
    public UITexture playerIconSprite;
    public UISprite playerFrameSprite;
    public UIButton addEnergyButton;
    public UIButton addTokensButton;
    public UISprite statusPanelSprite;
    public MainMenuCapsuleGrid capsuleGrid;
    public RollerPanel tokensRoller;
    public UISprite levelFrameSprite;
    public UISprite levelPointer;
    public UISprite levelFill;

    public UIWidget eternalHeartContainer;
    public UIWidget tempEnergySourceContainer;
    public UIWidget freeEnergySourceContainer;

    private int numActiveEnergyCapsules;
    private AbstractNumberRoller m_numberRoller;
    /// <summary>
    /// Last balance shown, so HandleUserStateChange rolls the counter only when the balance has
    /// actually changed.
    /// </summary>
    private int m_previousTokenBalance;
    private float m_levelFillTime;
    private float m_dockTime;
    /// <summary>
    /// Handle of the one-second interval from StartEnergyPassUpdate; it is removed before each
    /// energy redraw, so intervals do not pile up.
    /// </summary>
    private TickReceiver m_interval;
    private DateTime m_initialTime;
    
    public int Width { get { return statusPanelSprite.height; } }
    public int Height { get { return statusPanelSprite.height; } }

    public void Enable(bool _enable)
    {
        // Enabling re-adds listeners, turns touch back on and resets the start time; disabling
        // also stops the token roll and the pass-bar interval before the object is hidden.
        if (_enable)
        {
            EnableListeners();
            EnableTouch(true);
            m_initialTime = DateTime.UtcNow;
        }
        else
        {
            DisableListeners();

            m_numberRoller.Stop();
            TickHelper.RemoveReceiver(m_interval);
        }

        gameObject.SetActive(_enable);
    }

    public void EnableTouch(bool _enable)
    {
        playerFrameSprite.GetComponent<UIButton>().enabled = _enable;
        addEnergyButton.enabled = _enable;
        addTokensButton.enabled = _enable;
    }

    private void Awake()
    {
        // Read once: m_levelFillTime sets how long the level animations run, and m_dockTime how
        // long the slide-in takes.
        m_levelFillTime = Vars.i.GetFloat("status_panel_level_fill_time");
        m_dockTime = Vars.i.GetFloat("status_panel_dock_time");

        tokensRoller.Initialize();

        float step = Vars.i.GetFloat("status_panel_tokens_roller_step");
        float accel = Vars.i.GetFloat("status_panel_tokens_roller_accel");
        m_numberRoller = new AccelNumberRoller(tokensRoller, step, accel);
        EnableListeners();
    }

    public void Initialize(StatusPanelOptions _options)
    {
        // Depth is set first, and PositionDPI keeps the z it finds in localPosition.
        SetZ();
        // Passing true for _onInit snaps the token counter to the balance instead of rolling it.
        Refresh(true, _options.Results);
        PositionDPI();
        UpdateProfilePic();
    }

    void OnDestroy()
    {
        // Destroying the panel also stops every looping effect in the SoundManager.
        SoundManager.instance.StopLoops();
        DisableListeners();

        m_numberRoller.Stop();
        TickHelper.RemoveReceiver(m_interval);
    }

    public void Refresh(bool _onInit, bool _results)
    {
        RefreshEnergy();

        // On a results screen only the level label is set, and the fill and pointer stay
        // unchanged.
        if (!_results)
        {
            SetLevelPanel();
        }
        else
        {
            levelLabel.text = string.Format(TextManager.Translate("status_panel_level"), CurrentLevel);
        }

        RefreshTokens(_onInit);
    }

    private void EnableListeners()
    {
        ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().AddListener(this);

        Brimenex.Core.LuminusDispatchProxy.Instance.AddListener(this);
        ZENLALIAFacebookHelper.Instance.AddListener(this);
        ACBFBLumHelper.Instance.AddListener(this);
        ZENLALIAGoogleAccountHelper.Instance.AddListener(this);
    }

    private void DisableListeners()
    {
        ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().RemoveListener(this);

        Brimenex.Core.LuminusDispatchProxy.Instance.RemoveListener(this);
        ZENLALIAFacebookHelper.Instance.RemoveListener(this);
        ACBFBLumHelper.Instance.RemoveListener(this);
        ZENLALIAGoogleAccountHelper.Instance.RemoveListener(this);
    }

    private void PositionDPI()
    {
        Vector3 pos = transform.localPosition;

        // The panel height is divided by the XHDPI multiplier, then y is half of the leftover
        // screen height; for example, a screen of 800 and a panel of 100 give y = 350.
        float screenHeight = Height / ResolutionHelper.GetSizeMultiplierFromXHDPI();
        float botScreenY = (ResolutionHelper.currentScreenHeight - screenHeight) * 0.5f;

        pos.y = botScreenY;

        // The panel is placed 100 units above its final y and eases down to it over m_dockTime.
        Vector3 fromPos = new Vector3(pos.x, botScreenY + 100f, pos.z);
        transform.localPosition = fromPos;

        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_dockTime, pos), Interpolation.type.QuadOut), gameObject);
    }

    private void SetupCapacity()
    {
        numActiveEnergyCapsules = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy;
    }

    private void UpdateProfilePic()
    {
        ProfilePicUtils.SetProfilePicture(playerIconSprite.gameObject, ProfilePicSize.Normal);
    }

    private void HandleUserStateChange(UserStateChange _event)
    {
        int tokens = ZENLALIALumHelper.Instance.GetPlayerTokens();

        if (tokens != m_previousTokenBalance)
        {
            m_previousTokenBalance = tokens;
            SetTokens(tokens);
        }

        RefreshEnergy();
    }

    public void RefreshEnergy()
    {
        HideAllEnergyComponents();
        // Any running pass-bar interval is removed before the switch, since only the pass branches
        // start a new one; an unlisted source leaves every energy component hidden.
        TickHelper.RemoveReceiver(m_interval);

        switch(CurrentEnergySource)
        {
            case EnergySource.Energy:
                ShowEnergyCapsules();
                break;

            case EnergySource.EternalHeart:
                ShowEternalHeart();
                break;

            case EnergySource.TempEnergyPass:
                ShowEnergyGenerator();
                break;

            case EnergySource.TempPremiumPass:
                ShowClockworkHeart();
                break;

            case EnergySource.FreeTempEnergyPass:
                ShowFreeEnergyResourceContainer();
                break;
        }
        
    }

    private void HideAllEnergyComponents()
    {
        addEnergyButton.GetComponent<UISprite>().enabled = false;
        eternalHeartContainer.gameObject.SetActive(false);
        tempEnergySourceContainer.gameObject.SetActive(false);
        freeEnergySourceContainer.gameObject.SetActive(false);
        capsuleGrid.gameObject.SetActive(false);
    }

    private void ShowEnergyCapsules()
    {
        addEnergyButton.GetComponent<UISprite>().enabled = true;
        capsuleGrid.gameObject.SetActive(true);
        capsuleGrid.Refresh();
    }

    private void ShowEternalHeart()
    {
        eternalHeartContainer.gameObject.SetActive(true);
        ShowEternalHeartProfileFrame();
    }

    private void ShowEnergyGenerator()
    {
        ShowTempEnergyResourceContainer("energy-generator");
        StartEnergyPassUpdate();
    }

    private void ShowClockworkHeart()
    {
        ShowTempEnergyResourceContainer("clockwork-heart");
        StartEnergyPassUpdate();
    }

    private void ShowTempEnergyResourceContainer(string _spriteName)
    {
        tempEnergySourceContainer.gameObject.SetActive(true);

        // Children are found by name; the same container serves both paid pass kinds, each with a
        // different icon.
        var iconSprite = tempEnergySourceContainer.transform.Find("energy-source-icon").GetComponent<UISprite>();
        iconSprite.spriteName = _spriteName;
        iconSprite.MakePixelPerfectAndAdapt();

        tempEnergySourceContainer.transform.Find("energy-source_lbl").GetComponent<UILabel>().text = TextManager.Translate("status_bar_temp_energy_source").ToUpperInvariant();
    }

    private void ShowFreeEnergyResourceContainer()
    {
        freeEnergySourceContainer.gameObject.SetActive(true);
        freeEnergySourceContainer.transform.Find("energy-source_lbl").GetComponent<UILabel>().text =  TextManager.Translate("status_bar_temp_energy_source").ToUpperInvariant();
        StartEnergyPassUpdate();
    }

    private void StartEnergyPassUpdate()
    {
        // Besides the repeating one-second interval, SetTimeout schedules one extra update; only
        // the interval handle is kept, so only the interval is removed later.
        TickHelper.SetTimeout(1, (dt) =>
        {
            UpdateEnergyPassBar();
        });
        m_interval = TickHelper.SetInterval(TimeSpan.FromSeconds(1), UpdateEnergyPassBar);
    }

    private void UpdateEnergyPassBar(float _dt = 0)
    {
        var expiringAccessProvider = ValleRia.Application.ServicesByType.GetService<IExpiringAccessProvider>();
        var expiringFeature = expiringAccessProvider.GetFeatureInfo("energy");

        if (expiringFeature != null)
        {
            
            // Time left is measured against LastAccessProvider.LastAccessUTC. Once it reaches
            // zero, the energy area is redrawn, which also removes this interval.
            var remainingTimesSpan = expiringFeature.ExpirationDate - ValleRia.Core.SW.LastAccessProvider.LastAccessUTC;
            if(remainingTimesSpan <= TimeSpan.Zero)
            {
                RefreshEnergy();
                return;
            }


            // The pass length comes from the free-energy content if there is any, otherwise from
            // the energy content.
            ExpiringAccessInfoCollection expiringAccessContent = ZENLALIALumHelper.Instance.GetExpiringAccessContentByFeatureType("free-energy");
            if (expiringAccessContent == null)
            {
                expiringAccessContent = ZENLALIALumHelper.Instance.GetExpiringAccessContentByFeatureType("energy");
            }


            if (expiringAccessContent != null)
            {
                // The fraction left is the remaining time over the first item's duration; for
                // example, 30 minutes left of a 2 hour pass gives 0.25. With no items, a 1 s total
                // keeps the division defined.
                TimeSpan totalTimeSpan = expiringAccessContent.AllItems.Count > 0 ? expiringAccessContent.AllItems[0].Duration : TimeSpan.FromSeconds(1); //avoid divide by 0
                double remainingPercent = (double) remainingTimesSpan.TotalSeconds / (double) totalTimeSpan.TotalSeconds;

                // The bar is looked up in the paid container first, then in the free one.
                ProgressBar progressBar = tempEnergySourceContainer.GetComponentInChildren<ProgressBar>();
                if (progressBar == null)
                {
                    progressBar = freeEnergySourceContainer.GetComponentInChildren<ProgressBar>();
                }

                progressBar.UpdateProgress((float)remainingPercent);

                UISprite pointerSprite = progressBar.transform.Find("frame/pointer").GetComponent<UISprite>();
                SetProgressPointer(progressBar.loadingProgress, pointerSprite);

            }
        }
        else
        {
            // With no energy feature active, the normal energy view is redrawn.
            RefreshEnergy();
        }
    }

    private void ShowEternalHeartProfileFrame()
    {
        playerFrameSprite.spriteName = LVL_FRAME_VIP;
        // Switches the profile frame and its button states to the VIP sprites at a fixed 55 by 59
        // size, and the level indicator to its VIP frame.
        playerFrameSprite.width = 55;
        playerFrameSprite.height = 59;
        UIButton buttonBehavior = playerFrameSprite.GetComponent<UIButton>();
        buttonBehavior.normalSprite = LVL_FRAME_VIP;
        buttonBehavior.hoverSprite = LVL_FRAME_VIP_PRESSED;
        buttonBehavior.pressedSprite = LVL_FRAME_VIP_PRESSED;
        levelFrameSprite.spriteName = LVL_INDICATOR_VIP;
    }

    private EnergySource CurrentEnergySource
    {
        get
        {
            return ValleRia.Application.ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
        }
    }

    public void OnEnergyAreaButtonTouched()
    {
        // When the FreePass feature is unlocked, a notice is shown instead of the energy panel.
        if(ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass"))
        {
            ActionFactory.CreateShowNotificationPanel(TextManager.Translate("msg_eternal_heart_owned_nothing_more_needed"), TextManager.Translate("btnGreat")).Execute();
        }
        else
        {
            ActionFactory.CreateShowEnergyPanel("StatusBar").Execute();
        }
    }

    private int GetXPToNextLevel(int _level, int _xp)
    {
        IList<int> levelMilestones = ValleRia.Application.ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().GetLevelXPMilestones();

        // The milestone at index _level is the XP that ends that level; from the second-to-last
        // index onward, the method returns 0.
        if (_level + 1 < levelMilestones.Count) //we can only calculate the xp to nex level if we do not crash the array.
        {
            int milestone = levelMilestones[_level];

            return milestone - _xp;
        }
        else
        {
            return 0;
        }
    }

    private float GetXPPercentage(int _level, int _xp)
    {
        IList<int> levelMilestones = ValleRia.Application.ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().GetLevelXPMilestones();

        // For level L the bar spans milestones[L-1] to milestones[L]; for example, milestones of
        // 100 and 250 with 175 XP give 75 / 150 = 0.5. Results above 1 are capped, and a level
        // whose next index is out of range shows a full bar. Callers pass CurrentLevel, which is
        // at least 1, so L-1 is a valid index.
        if (_level + 1 < levelMilestones.Count) //we can only calculate the xp to nex level if we do not crash the array.
        {
            int milestone = levelMilestones[_level];
            int prevMilestone = levelMilestones[_level - 1];

            int totalDiff = milestone - prevMilestone;

            int playerDiff = _xp - prevMilestone;

            float percent = playerDiff / (float)totalDiff;

            if (percent > 1f)
            {
                percent = 1f;
            }

            return percent;
        }
        else
        {
            return 1f;
        }
    }

    public void SetLevelPanel(int _xp)
    {
        levelLabel.text = string.Format(TextManager.Translate("status_panel_level"), CurrentLevel);
        SetLevelBar(CurrentLevel, _xp);
        SetProgressPointer(levelFill, levelPointer);
    }

    public void SetLevelPanel()
    {
        SetLevelPanel(ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().XP);
    }

    private void SetLevelBar(int _level, int _xp)
    {
        float barPercentage = GetXPPercentage(_level, _xp);
        levelFill.fillAmount = barPercentage;
    }

    private void SetProgressPointer(UISprite _barSprite, UISprite _pointerSprite)
    {
        Vector3 levelPointerPosition = _barSprite.transform.localPosition;
        // The pointer moves right by fill times width times the XHDPI multiplier; for example, a
        // fill of 0.5, a width of 200 and a multiplier of 1 give +100.
        levelPointerPosition.x += _barSprite.fillAmount * _barSprite.width * ResolutionHelper.GetSizeMultiplierFromXHDPI();
        _pointerSprite.transform.localPosition = levelPointerPosition;
    }

    public void FillLevelPanel()
    {
        levelLabel.text = string.Format(TextManager.Translate("status_panel_level"), CurrentLevel);
        int xp = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().XP;
        FillLevelBarAnimated(CurrentLevel, xp);
        MoveLevelPointerAnimated(CurrentLevel, xp);
    }

    private void FillLevelBarAnimated(int _level, int _xp)
    {
        float barPercentage = GetXPPercentage(_level, _xp);
        Anims.Perform(new Anims.ActionEase(new Anims.FillTo(m_levelFillTime, barPercentage), Interpolation.type.QuadOut), levelFill);
    }


    private void MoveLevelPointerAnimated(int _level, int _xp)
    {
        float barPercentage = GetXPPercentage(_level, _xp);

        Vector3 position = levelFill.transform.localPosition;
        // The target x is fill times width from the bar's position; both animations use
        // m_levelFillTime and QuadOut, so the pointer keeps pace with the fill.
        position.x += (barPercentage * levelFill.width);
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_levelFillTime, position), Interpolation.type.QuadOut), levelPointer.gameObject);
    }

    public void OnPlayerFrameSpriteTouched()
    {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);

        IGuidedGameFlow guidedFlowHandler = ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>();
        // During a guided flow the highlighted action runs instead; otherwise touch is turned off
        // before the profile panel opens.
        IAction highlightedAction = guidedFlowHandler.OnDangerousButtonPressed(DangerousFTUEButton.StatusBarProfile);

        if (highlightedAction == null)
        {
            EnableTouch(false);
            ZENLALIAAnalytics.instance.ShowProfilePanel("StatusBar");

            ActionFactory.CreateShowProfilePanel(null).Execute();
        }
        else
        {
            highlightedAction.Execute();
        }
    }

    private void SetZ()
    {
        Vector3 pos = transform.localPosition;
        pos.z = Vars.i.GetFloat("status_panel_z");
        transform.localPosition = pos;
    }

    public void RefreshTokens(bool _onInit)
    {
        m_previousTokenBalance = ZENLALIALumHelper.Instance.GetPlayerTokens();

        // On init the roller value is set directly; later calls animate it to the new balance.
        if (_onInit)
        {
            tokensRoller.Value = m_previousTokenBalance;
        }
        else
        {
            SetTokens(m_previousTokenBalance);
        }
    }

    private void SetTokens(int _tokenBalance)
    {
        IAction rollAction = new RollNumberAction(m_numberRoller, tokensRoller, _tokenBalance, true);
        rollAction.Execute();
    }

    private int CurrentLevel
    {
        get
        {
            int level = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().Level;
            // A level of 0 is reported as 1, so the XP-percentage math always reads an index of at
            // least 1.
            return level == 0 ? level + 1 : level;
        }
    }

    public void OnAddTokensButtonTouched()
    {
        ShopPanelManager.Open(ShopPanel.Type.Tokens);
    }

    public void notify(ValleRia.Events.Event _event)
    {
        // Events are told apart by their type string, and any other type is ignored; picture
        // events count only for the Normal size that UpdateProfilePic uses.
        switch (_event.type)
        {
            case "EnergyUpdate":
                RefreshEnergy();
                break;

            case "UserStateChange":
                HandleUserStateChange(_event as UserStateChange);
                break;
            case "ProfilePicEventReady":
                if ((_event as ProfilePicReady).size == PicSize.Normal)
                {
                    UpdateProfilePic();
                }
                break;
            case "AccountLoginSuccess":
                UpdateProfilePic();
                break;

        }
    }
}
