/*
 * Shows one petbot perk in an NGUI popup: its name, description, rank pips, current and next rank
 * effects, unlock requirements, and buttons to equip or upgrade it. Initialize is the single entry
 * point. It finds child widgets by path, records their starting sizes and positions, reads the
 * perk's flags from the perk services, and then calls RefreshState, which fills the text and
 * stretches the layout to fit. Equip, unequip and upgrade each listen once for a completion event,
 * start the service call, and when it reports success they reset the layout with SetDefaultState
 * and refresh it again. Close unhooks the back key, destroys the panel and tells the owning
 * PetbotPanel.
 */
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Perks;
using Brimenex.Events;
using Brimenex.Content.Core;
using ZENLALIA.Flow;
using System;
using System.Collections.Generic;
using ZENLALIA.Content;
using ValleRia.Utils;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Core;
using ValleRia.Collections;

public class PetbotInformationPanel : MonoBehaviour, IPanel 
{
    /// <summary>
    /// Sound identifiers played by Initialize and Close through ActionFactory.CreatePlaySound.
    /// </summary>
    private const string SND_PETBOT_PANEL_OPEN  = "SND_PETBOT_PANEL_OPEN";
    private const string SND_PETBOT_PANEL_CLOSE = "SND_PETBOT_PANEL_CLOSE";

    private UIPanel m_panel;
    private UISprite    m_frameSprite;                              //NGUI

    private UIButton    m_equipButton;
    private UILabel     m_equipLbl;

    private UIGrid      m_rankSpritesGrid;
    private UISprite[]  m_rankSprites;
    private UILabel[]   m_rankLabels;

    private UISprite m_background;
    private UISprite m_titlePanel;

    private Transform   m_petbotFrameTransform;
    private UISprite    m_petbotLevelFill;
    private UIPanel     m_petbotIconPanel;
    private UISprite    m_petbotSprite;
    private UISprite    m_petbotEyes;

    private UILabel     m_petbotNameLbl;
    private UILabel     m_petbotGenDescrLbl;
    
    private UITable     m_rankDescriptionTable;
    private UIWidget    m_currentRankContainer;
    private UILabel     m_currentRankLbl;
    private UILabel     m_currentRankDescription;

    private UIWidget    m_nextRankContainer;
    private UISprite    m_subPanelBevel;
    private UILabel     m_nextRankLbl;
    private UILabel     m_nextRankDescription;


    private UILabel     m_requirementsLbl;
    private UIGrid      m_requirementContentsGrid;
    private UISprite    m_levelReqSprite;
    private UILabel     m_levelReqLbl;
    private UISprite    m_petbotReqSprite;
    private UISprite    m_petbotHead;
    private UISprite    m_rankReqSprite;
    private UILabel     m_rankReqLbl;

    private UIButton    m_upgradeButton;
    private UILabel     m_upgradeLbl;
    private UISprite    m_perkPointsSprite;

    private UIButton    m_closeButton;                              //NGUI

    
    /// <summary>
    /// Perk identifier used as the key for every service query, every translation key and the atlas
    /// and sprite names.
    /// </summary>
    private string              m_perkID;                           
    /// <summary>
    /// Owning panel, notified through OnInfoClose when this popup closes.
    /// </summary>
    private PetbotPanel         m_petbotPanel;

    private IPerkStateProvider      m_stateProvider;
    private IPerkInfoProvider       m_infoProvider;
    private IProgressStatsProvider  m_progressProvider;
    private IPerkInventory          m_perkInventory;

    
    //*** animation vars
    float m_eyesToAlpha = 0;
    /// <summary>
    /// Fade duration and easing for the blinking eyes, read from Vars in SetupVariables;
    /// AnimateEyes uses the time both as the fade length and as the delay before the next fade.
    /// </summary>
    float m_eyesFadeTime;
    Interpolation.type m_eyesFadeEase;
    // ***

    
    private bool                m_isEquipped;
    /// <summary>
    /// Cached perk flags, filled by SetupStateVariables and passed to every Setup* step of
    /// RefreshState; UpgradePerk and the inventory callbacks overwrite them after a change.
    /// </summary>
    private bool                m_isRanked;
    private bool                m_isAvailableToUnlock;
    private bool                m_isOnMaxRank;

    
    /// <summary>
    /// Back handlers list declared for the detail panel.
    /// </summary>
    private List<Action>        m_onBack;                           //Perk detail panel

    /// <summary>
    /// Pair of another perk's id (First) and the rank it needs (Second), taken from StateHelper; it
    /// can be null, and SetupRequirements then hides the petbot requirement icon.
    /// </summary>
    private IPair<string, int>  m_perkRequired;

    /// <summary>
    /// Reason an unlock is not available, as returned by StateHelper; ShowUnlockErrorMessage picks
    /// its message from this value.
    /// </summary>
    private RequirementFailure  m_requirementFailure;



    /// <summary>
    /// Each original height is the label height recorded at open time, and each offset is how far
    /// the label grew past it in label units; ResizePanel adds the three offsets together.
    /// </summary>
    int m_originalPerkDescriptionHeight = 0;
    int m_genDescrHeightOffset = 0;

    int m_originalPerkCurrRankDescrHeight = 0;
    int m_currRankDescrHeightOffset = 0;

    int m_originalPerkNextRankDescrHeight = 0;
    int m_nextRankDescrHeightOffset = 0;

    /// <summary>
    /// Last growth applied to the frame sprite (scaled) and to the background (unscaled) by
    /// ResizePanel.
    /// </summary>
    int m_frameSpriteHeightOffset = 0;
    int m_bgHeightOffset = 0;

    /// <summary>
    /// Layout values captured by StoreOriginalState so that SetDefaultState can undo every move and
    /// resize before the next layout pass.
    /// </summary>
    Color m_origLevelFillColor;
    int m_origFrameSpriteHeight;
    int m_origBackgroundHeight;
    Vector3 m_origRankDescrTablePosition;
    Vector3 m_origNextRankContainerPosition;
    Vector3 m_origRequirementsLblPosition;
    Vector3 m_origUpgradeBtnPosition;
    int m_origSubPanelBevelHeight;



    /// <summary>
    /// The call order matters: references must exist before StoreOriginalState, the original values
    /// must be stored before any resize, and the flags must be set before RefreshState reads them.
    /// </summary>
    public void Initialize( string _perkID, PetbotPanel _petbotPanel  )
    {
        // Registers the hardware back key first, so the back key can close the panel through
        // OnCloseByHardwareButton.
        RegisterButtonHandlers();

        m_perkID = _perkID;
        m_petbotPanel = _petbotPanel;
        
        InitializeProviders();

        SetupVariables();

        SetupReferences();

        StoreOriginalState();
        
        SetupPetbotSprite();
        
        SetupButtons();
        
        SetupPerkName();
        
        SetupStateVariables();

        ResizeBackground();

        // Resets widgets to their stored starting state, so RefreshState always lays out from the
        // same baseline.
        SetDefaultState();

        RefreshState();
        
        ActionFactory.CreatePlaySound(SND_PETBOT_PANEL_OPEN, false).Execute();

        Enable();

        // Runs after Enable, so the guided flow sees the panel already registered as open, with
        // the perk's current owned rank.
        CheckApplyTutorialOnOpen();
    }

    /// <summary>
    /// Fixed identifier reported to GenericPanelMgr; Close reports the same string to analytics.
    /// </summary>
    public string PanelID
    {
        get{ return "PetbotInfoPanel"; }
    }

    private void Enable()
    {
        GenericPanelMgr.HandlePanelOpened( this );
    }

    private void Disable()
    {
        GenericPanelMgr.HandlePanelClosed( this );
    }

    /// <summary>
    /// Fetches the four perk and progress services once and caches them for the panel's lifetime.
    /// </summary>
    private void InitializeProviders()
    {
        m_stateProvider = ValleRia.Application.ServicesByType.GetService<IPerkStateProvider>();

        m_infoProvider = ValleRia.Application.ServicesByType.GetService<IPerkInfoProvider>();
        
        m_perkInventory = ValleRia.Application.ServicesByType.GetService<IPerkInventory>();

        m_progressProvider = ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>();
    }

    private void ResizeBackground()
    {
        // Widens the full-screen backdrop by 2000 past the current screen width, so it still
        // covers the edges whatever the resolution.
        UITexture background = transform.FindChild("solidBlackFullScreenBG").GetComponent< UITexture >();
        
        background.width = (int)(ResolutionHelper.currentScreenWidth + 2000);
    }

    private void SetupVariables()
    {
        m_eyesFadeTime = Vars.i.GetFloat("petbot_eyes_fade_time");
        // Enum.Parse throws if the configured easing string is not a member name of
        // Interpolation.type.
        m_eyesFadeEase = (Interpolation.type)Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_eyes_fade_ease"));
    }

    /// <summary>
    /// Every lookup uses a fixed child path under the prefab, and each hierarchy level is found
    /// from the one before it. A renamed or missing child makes Find or GetComponent return null,
    /// which fails at the next dereference.
    /// </summary>
    private void SetupReferences()
    {
        m_panel                 = GetComponent<UIPanel>();


        m_frameSprite           = m_panel.transform.Find("frame-sprite").GetComponent<UISprite>();
        
        m_equipButton           = m_frameSprite.transform.Find("equip_btn").GetComponent<UIButton>();
        m_equipLbl              = m_equipButton.transform.Find("equip_lbl").GetComponent<UILabel>();
        
        m_rankSpritesGrid       = m_frameSprite.transform.Find("curr_rank_sprites").GetComponent<UIGrid>();
        // Every UISprite under the rank grid counts as a rank pip. The array order decides which
        // pips are filled first.
        m_rankSprites           = m_rankSpritesGrid.transform.GetComponentsInChildren<UISprite>();
        
        // Labels line up one-to-one with the pip sprites, so each pip must have a rank_lbl child.
        m_rankLabels            = new UILabel[ m_rankSprites.Length ];
        for(int i = 0; i < m_rankLabels.Length; i++)
        {
            m_rankLabels[i] = m_rankSprites[i].transform.FindChild("rank_lbl").GetComponent< UILabel >();
        }


        m_petbotFrameTransform  = m_frameSprite.transform.FindChild("petbot-frame");
        m_petbotLevelFill       = m_petbotFrameTransform.transform.FindChild("petbot-level-fill").GetComponent< UISprite >();
        m_petbotIconPanel       = m_petbotFrameTransform.transform.FindChild("PetbotIcon").GetComponent< UIPanel >();
        m_petbotSprite          = m_petbotIconPanel.transform.FindChild("petbot-sprite").GetComponent< UISprite >();
        m_petbotEyes            = m_petbotIconPanel.transform.FindChild("petbot-eyes").GetComponent< UISprite >();


        m_petbotNameLbl         = m_frameSprite.transform.FindChild("petbot-name_label").GetComponent< UILabel >();
        m_petbotGenDescrLbl     = m_frameSprite.transform.FindChild("petbot-gen-descr_label").GetComponent< UILabel >();

        m_rankDescriptionTable  = m_frameSprite.transform.Find("RankDescription_table").GetComponent<UITable>();

        m_currentRankContainer  = m_rankDescriptionTable.transform.Find("current_rank_container").GetComponent< UIWidget >();
        m_currentRankLbl        = m_currentRankContainer.transform.Find("currentRank_label").GetComponent< UILabel >();
        m_currentRankDescription = m_currentRankLbl.transform.Find("currentRank_descr").GetComponent< UILabel >();

        m_background            = m_frameSprite.transform.Find("background").GetComponent<UISprite>();
        m_titlePanel            = m_frameSprite.transform.Find("title-panel").GetComponent<UISprite>();
        

        m_nextRankContainer     = m_rankDescriptionTable.transform.Find("next_rank_container").GetComponent< UIWidget >();
        m_subPanelBevel         = m_nextRankContainer.transform.Find("subPanel-bevel").GetComponent< UISprite >();
        m_nextRankLbl           = m_nextRankContainer.transform.Find("nextRank_label").GetComponent< UILabel >();
        m_nextRankDescription        = m_nextRankLbl.transform.Find("nextRank_descr").GetComponent< UILabel >();

        m_requirementsLbl           = m_nextRankContainer.transform.Find("Requirements_label").GetComponent< UILabel >();
        m_requirementContentsGrid   = m_requirementsLbl.transform.Find("requirements_contents").GetComponent< UIGrid >();

        m_levelReqSprite        = m_requirementContentsGrid.transform.Find("level_req").GetComponent< UISprite >();
        m_levelReqLbl           = m_levelReqSprite.transform.Find("level_req_lbl").GetComponent< UILabel >();

        m_petbotReqSprite       = m_requirementContentsGrid.transform.Find("petbot_req").GetComponent< UISprite >();
        m_petbotHead            = m_petbotReqSprite.transform.Find("petbot_head").GetComponent< UISprite >();
        m_rankReqSprite         = m_petbotReqSprite.transform.Find("rank_req").GetComponent< UISprite >();
        m_rankReqLbl            = m_rankReqSprite.transform.Find("rank_req_lbl").GetComponent< UILabel >();

        m_upgradeButton         = m_nextRankContainer.transform.Find("upgrade_btn").GetComponent< UIButton >();
        m_upgradeLbl            = m_upgradeButton.transform.Find("upgrade_lbl").GetComponent< UILabel >();
        m_perkPointsSprite      = m_upgradeLbl.transform.Find("perk-point").GetComponent< UISprite >();

        m_closeButton           = m_frameSprite.transform.Find("close-btn").GetComponent<UIButton>();


    }

    /// <summary>
    /// Must run after SetupReferences and before any layout change; these values are the baseline
    /// that SetDefaultState restores on every refresh.
    /// </summary>
    private void StoreOriginalState()
    {
        m_origLevelFillColor = m_petbotLevelFill.color;
        m_origFrameSpriteHeight = m_frameSprite.height;
        m_origBackgroundHeight = m_background.height;
        m_origRankDescrTablePosition = m_rankDescriptionTable.transform.localPosition;
        m_origNextRankContainerPosition = m_nextRankContainer.transform.localPosition;
        m_origRequirementsLblPosition = m_requirementsLbl.transform.localPosition;
        m_origUpgradeBtnPosition = m_upgradeButton.transform.localPosition;
        m_origSubPanelBevelHeight = m_subPanelBevel.height;
        m_originalPerkDescriptionHeight = m_petbotGenDescrLbl.height;
        m_originalPerkCurrRankDescrHeight = m_currentRankDescription.height;
        m_originalPerkNextRankDescrHeight = m_nextRankDescription.height;
    }

    private void RegisterButtonHandlers()
    {
        // Registers only when a back-key system exists and already has an OnBack handler list.
        if( HardKeyInput.instance != null && HardKeyInput.instance.OnBack != null )
        {
            HardKeyInput.instance.AddBackHandler( OnCloseByHardwareButton );
        }
    }

    private void UnregisterButtonHandlers()
    {
        if( HardKeyInput.instance != null )
        {
            HardKeyInput.instance.RemoveBackHandler( OnCloseByHardwareButton );
        }
    }

    private void OnCloseByHardwareButton()
    {
        Close( "back_button" );
    }

    
    /// <summary>
    /// Loads the large atlas named after the perk id, then picks the matching eyes sprite, which is
    /// expected to be in that atlas.
    /// </summary>
    private void SetupPetbotSprite()
    {
        SceneUtils.LoadAtlas( m_petbotSprite, 
                              "Prefabs/DummyAtlases/Petbots/large/" + m_perkID + "_large", 
                              "Petbots/large/", 
                              null, 
                              m_perkID + "_large" );

        m_petbotEyes.spriteName = string.Format( "eyes-{0}_large", m_perkID ); 
    }

    private void SetupButtons()
    {
        // NGUI binds by method name here. Both the full-screen backdrop and the close button call
        // Close, so touching outside the frame also dismisses the panel.
        EventDelegate onDismissed = new EventDelegate( this, "Close"); 
        // Background button & Close Button
        transform.FindChild("solidBlackFullScreenBG").GetComponent< UIButton >().onTouchOff.Add( onDismissed );
        m_closeButton.onTouchOff.Add( onDismissed );
        
        // Equip button
        onDismissed = new EventDelegate( this, "OnEquipTouched"); 
        m_equipButton.onTouchOff.Add( onDismissed );
        
        // Upgrade button
        onDismissed = new EventDelegate( this, "OnUpgradeTouched"); 
        m_upgradeButton.onTouchOff.Add( onDismissed );
    }

    /// <summary>
    /// The availability check also stores m_requirementFailure and m_perkRequired as side effects.
    /// It must run before RefreshState, because SetupRequirements and the error messages read them.
    /// </summary>
    private void SetupStateVariables()
    {
        m_isRanked = IsPerkRanked( m_perkID );

        m_isEquipped = IsPerkEquipped( m_perkID );

        CheckPerkIsAvailableToUnlock( m_perkID );

        m_isOnMaxRank = IsPerkOnMaxRank( m_perkID );
    }
                       

    /// <summary>
    /// Destroy is deferred by Unity until the end of the frame, so the owner callback and analytics
    /// below still run on this instance.
    /// </summary>
    public void Close( string _referrer )
    {
        UnregisterButtonHandlers();

        ActionFactory.CreatePlaySound(SND_PETBOT_PANEL_CLOSE, false).Execute();

        Disable();

        Destroy( gameObject );

        m_petbotPanel.OnInfoClose( m_perkID );

        ZENLALIAAnalytics.instance.ClosePanel("PetbotInfoPanel", _referrer, null, null);
    }

    private void OnEquipTouched()
    {
        // Analytics records the equip attempt even when the perk has no rank; the user then sees
        // an explanation instead.
        if( !m_isRanked ) // then we can't actually equip it
        {
            ZENLALIAAnalytics.instance.EquipPetbot(m_perkID, m_stateProvider.GetOwnedPerkRank(m_perkID), "PetbotInfoPanel");
            ShowPetbotUnrankedError();
            return;
        }

        ToggleEquip();
    }

    private void ToggleEquip()
    {
        // The equipped flag chooses the direction, so the same button equips or unequips.
        if( m_isEquipped ) 
        {
            Unequip();
        }
        else
        {
            Equip();
        }
    }

    private void Unequip()
    {
        ZENLALIAAnalytics.instance.UnequipPetbot(m_perkID, m_stateProvider.GetOwnedPerkRank(m_perkID), "PetbotInfoPanel");
        // The listener is attached before RemovePerk is called, so a completion event raised at
        // once is still caught. On success the panel refreshes and then closes itself; on failure
        // it stays open and shows an error.
        EventReceiver<PerkInventoryUpdated>.ListenOnce( m_perkInventory, delegate( PerkInventoryUpdated ev )
        {
            ActionFactory.CreateHideLoadingGears().Execute();

            if( ev.Success )
            {
                m_isEquipped = false;

                SetDefaultState();
                RefreshState();

                Close( "auto" );
            }
            else
            {
                ShowInventoryUpdateError();
            }
        });

        ActionFactory.CreateShowLoadingGears().Execute();

        m_perkInventory.RemovePerk( m_perkID );
    }

    private void Equip()
    {
        ZENLALIAAnalytics.instance.EquipPetbot(m_perkID, m_stateProvider.GetOwnedPerkRank(m_perkID), "PetbotInfoPanel");
        // With no free slot it stops before any service call, after the analytics event has
        // already been sent.
        if( m_perkInventory.FreeSlots == 0 )
        {
            ShowInventoryFullError();
            return;
        }

        // Same listen-then-call pattern as Unequip. On success the tutorial hook runs after Close,
        // because the popup is already going away.
        EventReceiver<PerkInventoryUpdated>.ListenOnce( m_perkInventory, delegate( PerkInventoryUpdated ev )
        {
            ActionFactory.CreateHideLoadingGears().Execute();

            if( ev.Success )
            {
                m_isEquipped = true;

                SetDefaultState();
                RefreshState();

                Close("auto");

                CheckApplyTutorialOnAddedToInventory();
            }
            else
            {
                ShowInventoryUpdateError();
            }
        });

        ActionFactory.CreateShowLoadingGears().Execute();

        m_perkInventory.AddPerk( m_perkID );
    }

    private void ShowInventoryFullError()
    {
        ActionFactory.CreateShowNotificationPanel(TextManager.Translate("petbotPanel_inventory_full_error"), TextManager.Translate("btnOK")).Execute();
    }

    private void ShowInventoryUpdateError()
    {
        ActionFactory.CreateShowNotificationPanel(TextManager.Translate("petbotPanel_update_error"), TextManager.Translate("btnOK")).Execute();
    }

    private void ShowPetbotUnrankedError()
    {
        int cost = GetPerkPointCost( m_perkID );

        // A positive perk-point cost means the perk can be bought, so the message says it is
        // locked; a zero cost means it has to be unlocked by other means first.
        string msg = cost > 0 ? "petbotPanel_cannot_equip_locked_error" : "petbotPanel_need_to_have_unlocked_error";
        ActionFactory.CreateShowNotificationPanel(TextManager.Translate( msg ), TextManager.Translate("btnOK")).Execute();
    }

    private void OnUpgradeTouched()
    {
        // Analytics records every tap, including taps that only show an error or do nothing at max
        // rank.
        ZENLALIAAnalytics.instance.UnlockPetbotRank(m_perkID, m_stateProvider.GetOwnedPerkRank(m_perkID), "PetbotInfoPanel");
            
        // The unranked and ranked-below-max cases behave the same: if the availability check
        // passed they upgrade, otherwise they explain why not. At max rank the tap only logs a
        // debug line.
        if( !m_isRanked )
        {
            if( !m_isAvailableToUnlock )
            {
                ShowUnlockErrorMessage();
            }
            else
            {
                UpgradePerk( m_perkID );
            }
        }
        else if( !m_isOnMaxRank )
        {
            if( !m_isAvailableToUnlock )
            {
                ShowUnlockErrorMessage();
            }
            else
            {
                UpgradePerk( m_perkID );
            }
        }
        else
        {
            SW.Logger.Debug("Failed to unlock because perk is on max rank.", null );
        }
    }

    private void ShowUnlockErrorMessage()
    {
        // Any failure reason other than a required perk or a level falls back to the perk-points
        // message.
        switch( m_requirementFailure )
        {
            case RequirementFailure.PerkRequired :
                ShowPerkRequiredMsg(); 
            break;
            
            case RequirementFailure.Level :
                ShowLevelRequirementMsg();
            break;

            case RequirementFailure.PerkPoints :
                ShowPerkPointsRequirementMsg();
            break;
            
            default:
                ShowPerkPointsRequirementMsg();
            break;
        }
    }

    private void ShowPerkRequiredMsg()
    {
        string msgBase = TextManager.Translate("petbot_unlock_other_perk_required");
        string otherPerkName = TextManager.Translate( "petbot_" + m_perkRequired.First + "_name" );
        // The translated template gets the required rank as {0} and the other petbot's translated
        // name as {1}; m_perkRequired must be non-null when this runs.
        string msg = string.Format( msgBase, m_perkRequired.Second.ToString(), otherPerkName );
        
        ActionFactory.CreateShowNotificationPanel(msg, TextManager.Translate("btnOK")).Execute();
    }

    private void ShowLevelRequirementMsg()
    {
        string msgBase = TextManager.Translate("petbot_unlock_level_required");
        // The template's {0} gets the unlock level of the next rank.
        string msg = string.Format( msgBase, GetUnlockLevel( m_perkID ) );

        ActionFactory.CreateShowNotificationPanel(msg, TextManager.Translate("btnOK")).Execute();
    }

    private void ShowPerkPointsRequirementMsg()
    {
        ActionFactory.CreateShowNotificationPanel(TextManager.Translate("petbot_unlock_perk_points_required"), TextManager.Translate("btnOK")).Execute();
    }

    /// <summary>
    /// Descriptions are set before the containers because the reposition steps read label heights
    /// after the text changes. Eyes, pips and requirements come after the resize and do not affect
    /// layout.
    /// </summary>
    private void RefreshState()
    {
        SetupPerkDescription();

        SetupPetbotLevelFill( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        SetupEquipButton( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        SetupUpgradeButton( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        SetupCurrentRankCointainer( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        SetupNextRankContainer( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        ResizePanel();//very important, this must happen after everything is set up.

        SetupEyes( m_isRanked, m_isEquipped, m_isAvailableToUnlock, m_isOnMaxRank );

        SetupRankSprites( m_isRanked );

        SetupRequirements();
    }


    // Setup State for Equip Button
    private void SetupEquipButton( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlock, bool _isPerkOnMaxRank )
    {
        SetEquipButton( _isPerkRanked );
        SetEquipButtonText( _isPerkEquipped );
    }

    // Setup State for Upgrade Button

    private void SetupUpgradeButton( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlockManually, bool _isPerkOnMaxRank )
    {
        if( !_isPerkRanked )
        {
            SetUpgradeButton( _isPerkRanked );
        }
        else
        {
            SetUpgradeButton( true );
        }

        m_upgradeButton.defaultColor = Color.white;
        m_upgradeButton.gameObject.SetActive(true);
        // When the perk cannot be unlocked manually but has a perk-point cost, the button is only
        // tinted with its disabled color and still calls OnUpgradeTouched, which shows the reason.
        // With zero cost the button is hidden.
        if(!_isPerkAvailableToUnlockManually)
        {
            if( GetPerkPointCost( m_perkID ) > 0 )
            {
                m_upgradeButton.defaultColor = m_upgradeButton.disabledColor;
            }
            else
            {
                m_upgradeButton.gameObject.SetActive(false);
            }
        }

        SetUpgradeButtonText(m_perkID,  _isPerkRanked);
    }

    /// <summary>
    /// Reads the cached fields rather than its parameters. An unranked perk shows XP progress in
    /// the original color. A ranked perk shows a full white bar when it can be unlocked now or is
    /// at max rank, and XP progress otherwise.
    /// </summary>
    private void SetupPetbotLevelFill( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlock, bool _isPerkOnMaxRank )
    {
        if( !m_isRanked)
        {
            m_petbotLevelFill.fillAmount = GetXPToLevelPercentage( m_perkID );
            m_petbotLevelFill.color = m_origLevelFillColor;
        }
        else
        {
            m_petbotLevelFill.color = Color.white;
            if( m_isAvailableToUnlock || m_isOnMaxRank )
            {
                m_petbotLevelFill.fillAmount = 1;
            }
            else
            {
                m_petbotLevelFill.fillAmount = GetXPToLevelPercentage( m_perkID );
            }
        }
    }

    private void SetupPerkName()
    {
        m_petbotNameLbl.text = GetPetbotNameText( m_perkID );
    }

    private void SetupPerkDescription()
    {
        m_petbotGenDescrLbl.text = GetPetbotGenericDescriptionText( m_perkID );
    }

    private void SetupCurrentRankCointainer( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlock, bool _isPerkOnMaxRank )
    {
        // Called after the general description text is set, so the rank table moves down by
        // however much that text grew.
        RepositionRankTableFromGenDescr();
        
        //desc is same whether current rank or unlocked
        m_currentRankDescription.text = GetCurrentRankEffectsDescriptionText( m_perkID );

        // The current-rank description's growth pushes the next-rank container down.
        RepositionCurrRankDescription();
  
        //just a text change really
        if( !_isPerkRanked)
        {
            // These rank headings are fixed English strings rather than translation keys.
            m_currentRankLbl.text = "First Rank";
        }
        else
        {
            if( _isPerkOnMaxRank )
            {
                m_currentRankLbl.text = "Maximum Rank";
            }
            else
            {
                m_currentRankLbl.text = "Current Rank";
            }
        }
    }

    private void SetupNextRankContainer( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlock, bool _isPerkOnMaxRank )
    {  
        if( !_isPerkRanked )
        {
            // This eliminates sarcastic_bastard's next rank stuff when you have not unlocked him.
            m_nextRankLbl.alpha = 0;
            m_nextRankDescription.alpha = 0;

            // Must run after the alpha is set to 0, because ResizeNextRankContainer uses zero
            // alpha to choose its collapse branch.
            ResizeNextRankContainer();
        }
        else
        {   
            //always anticipate unlocking the next rank for petbots
            m_nextRankDescription.text = GetNextRankEffectsDescriptionText( m_perkID );
            
            ResizeNextRankContainer();
            
            if( _isPerkOnMaxRank )// maximo status
            {
                m_nextRankContainer.gameObject.SetActive( false );
                // ShrinkPanel runs after ResizeNextRankContainer, so it removes the bevel height
                // as already adjusted.
                ShrinkPanel();
            }
        }
    }
    
    private void SetupRankSprites( bool _isPerkRanked )
    {
        if( !_isPerkRanked)
        {
            SetRankSpritesUgraded( 0 );
        }
        else
        {
            // The owned rank is the number of pips shown as upgraded.
            int numberToMarkAsUpgraded =  m_stateProvider.GetOwnedPerkRank( m_perkID );
            
            SetRankSpritesUgraded( numberToMarkAsUpgraded );
        }
    }

    private void SetupEyes( bool _isPerkRanked, bool _isPerkEquipped, bool _isPerkAvailableToUnlock, bool _isPerkOnMaxRank )
    {
        // Cancels any earlier blink loop first, so repeated refreshes do not stack loops.
        StopEyesAnimation();

        if( ShouldAnimateEyes )
        {
            BeginEyesAnimation();
        }

        if ( _isPerkRanked && m_isEquipped )
        {
            // The fixed alpha is set after the loop starts. A ranked, equipped perk starts fully
            // visible; otherwise the eyes start hidden.
            m_petbotEyes.alpha = 1;
        }
        else 
        {
            m_petbotEyes.alpha = 0;
        }
    }

    private bool ShouldAnimateEyes
    {
        // Blinking is for a perk that meets the basic unlock requirements and still has a rank
        // left to gain.
        get
        {
            return StateHelper.PerkMeetsBasicUnlockRequirements( m_perkID ) && !IsPerkOnMaxRank( m_perkID );
        }
    }

    private void SetupRequirements()
    {
        // The level requirement number is always filled, even when the requirements block is not
        // shown.
        m_levelReqLbl.text = GetNextRankReqLevel( m_perkID ).ToString();

        if( m_perkRequired != null )
        {
            m_petbotHead.spriteName = string.Format( "head-{0}_small", m_perkRequired.First );
            m_rankReqLbl.text = m_perkRequired.Second.ToString();
        }
        else
        {
            // With no required perk the whole petbot requirement icon, including its rank label,
            // is made invisible.
            m_petbotReqSprite.alpha = 0;
        }
    }

    // DEFAULT STATE and RESIZE METHODS

    private void SetDefaultState()
    {
        StopEyesAnimation();
        m_petbotEyes.alpha = 0;

        //I don't love this. but there you go.
        m_frameSprite.height = m_origFrameSpriteHeight;
        m_background.height = m_origBackgroundHeight;
        m_subPanelBevel.height = m_origSubPanelBevelHeight;

        m_petbotGenDescrLbl.text = "One Line Description";
        m_currentRankDescription.text = "One Line Description";


        m_nextRankDescription.text = "One Line Description";
        m_nextRankLbl.alpha = 1;
        m_nextRankDescription.alpha = 1;

        m_rankDescriptionTable.transform.localPosition = m_origRankDescrTablePosition;

        m_nextRankContainer.transform.localPosition = m_origNextRankContainerPosition;

        m_requirementsLbl.transform.localPosition = m_origRequirementsLblPosition;
        m_upgradeButton.transform.localPosition = m_origUpgradeBtnPosition;
        m_subPanelBevel.height = m_origSubPanelBevelHeight;
        m_frameSprite.height = m_origFrameSpriteHeight;
        m_background.height = m_origBackgroundHeight;

        m_currRankDescrHeightOffset = 0;
        m_frameSpriteHeightOffset = 0;
        
        m_genDescrHeightOffset = 0;

        m_nextRankDescrHeightOffset = 0;
    }

    /// <summary>
    /// Shows the loading gears before looking up the next rank, so every path below must hide them
    /// again.
    /// </summary>
    private void UpgradePerk( string _perkID )
    {
        ValleRia.Logging.Logger.Warning("Check upgrade perk: " + _perkID, null);
        ActionFactory.CreateShowLoadingGears().Execute();

        string nextRankID = GetNextPerkUpgradeID( _perkID );

        // With no next rank the method hides the loading gears and returns early.
        if( nextRankID == null )
        {
            ActionFactory.CreateHideLoadingGears().Execute();
            string msg = "Max rank (" + m_stateProvider.GetOwnedPerkRank( _perkID ) + ") reached for perk '" + _perkID + "'";
            SW.Logger.Debug( msg, null );
            return;
        }

        // The one-shot listener is registered on the transaction source before UnlockResource is
        // called. On success the layout is reset, the flags are recomputed and the panel is
        // redrawn before the tutorial and analytics hooks run.
        EventReceiver<TransactionComplete>.ListenOnce(Brimenex.Core.Luminus.Instance, delegate(TransactionComplete _event) 
        {
            ActionFactory.CreateHideLoadingGears().Execute();
            if(_event.Success)
            {
                SetDefaultState();
                m_isRanked = true;  //Could defer to perk service, but it has a latency between resource add and unlock, which we are not in sync with.

                CheckPerkIsAvailableToUnlock( m_perkID );

                m_isOnMaxRank = IsPerkOnMaxRank( m_perkID );  //if we have just upgraded to max, update this status
                RefreshState();

                CheckApplyTutorialOnUnlock();
                ZENLALIAAnalytics.instance.ItemUnlocked(nextRankID);
            }
            else
            {
                SW.Logger.Debug( "Failed to unlock '" + nextRankID + "'.", null );
            }

            // Re-reads all flags from the services whether or not the unlock succeeded; a
            // successful unlock keeps the locally set ranked flag.
            SetupStateVariables();
            if( _event.Success )
            {
                m_isRanked = true;
            }
        });

        // Starts the unlock of the next-rank resource; the outcome only arrives through the
        // TransactionComplete listener above.
        ZENLALIALumHelper.Instance.UnlockResource( nextRankID );
    }

    private void BeginEyesAnimation()
    {
        // Setting 1 here makes the first toggle in AnimateEyes fade to 0, so the blink starts by
        // fading out.
        m_eyesToAlpha = 1;

        AnimateEyes();
    }

    private void AnimateEyes()
    {
        // Flips the target between 0 and 1 on each call, so the fades alternate: 0, 1, 0, and so
        // on.
        m_eyesToAlpha = m_eyesToAlpha == 1 ? 0 : 1;

        Anims.Perform( new Anims.ActionEase( new Anims.FadeTo( m_eyesFadeTime, m_eyesToAlpha ), m_eyesFadeEase ), m_petbotEyes.gameObject );

        // Re-schedules itself on the panel's own object after one fade time, which makes a loop
        // that StopEyesAnimation ends by cancelling on that same object.
        Anims.PerformAfterDelay( new Anims.Callback( () => AnimateEyes() ), gameObject, m_eyesFadeTime );
    }

    private void StopEyesAnimation()
    {
        Anims.Cancel( gameObject );
    }

    private bool IsPerkEquipped( string _perkID )
    {
        return m_perkInventory.HasPerk( _perkID );
    }

    private void CheckPerkIsAvailableToUnlock( string _perkID )
    {
        // Stores the failure reason, the manual-unlock flag and the required-perk pair together,
        // so the messages and the requirement widgets agree.
        m_requirementFailure = StateHelper.GetPerkUnlockAvailability( _perkID );
        m_isAvailableToUnlock = StateHelper.IsPerkAvailableToUnlockManually( _perkID );

        m_perkRequired = GetNextRankInfoLevelRequirement( m_perkID );
    }

    private bool IsPerkOnMaxRank( string _perkID )
    {
        return StateHelper.IsPerkOnMaxRank( _perkID );
    }

    private bool IsPerkRanked( string _perkID )
    {
        return StateHelper.IsPerkRanked( _perkID );
    }

    private PerkStateHelper StateHelper
    {
        // Looks up the helper service on every access instead of caching it.
        get{ return ValleRia.Application.ServicesByType.GetService< PerkStateHelper >(); }
    }

    private void ShowGenericAlert( string _text )
    {
        GraphicLayer graphLayer = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as GraphicLayer;

        graphLayer.ShowGenericAlert( _text );
    }


    /// <summary>
    /// translations
    /// </summary>

    private string GetPetbotNameText( string _perkID )
    {
        // Text keys follow the pattern petbot_{id}_name; the generic description uses
        // petbot_{id}_genericDescription.
        string textKey = string.Format( "petbot_{0}_name", _perkID );
        string textName = TextManager.Translate( textKey );

        return textName;
    }

    private string GetPetbotGenericDescriptionText( string _perkID )
    {   
        string textKey = string.Format( "petbot_{0}_genericDescription", _perkID );

        string textName = TextManager.Translate( textKey );

        return textName;
    }

    
    private string GetCurrentRankEffectsDescriptionText( string _perkID )
    {
        int rank = m_stateProvider.GetOwnedPerkRank( _perkID );

        // An owned rank of -1 (not owned) is shown as rank 1, so an unranked perk previews its
        // first-rank effects.
        rank = rank == - 1 ? 1 : rank;

        return GetPetbotEffectsDescriptionText( _perkID, rank );
    }

    private string GetNextRankEffectsDescriptionText(string _perkID )
    {
        int rank = GetNextRank( _perkID );
        
        // -1 means there is no next rank, and null is returned as the description text.
        if( rank != -1 )
        {
            return GetPetbotEffectsDescriptionText( _perkID, rank );
        }
        return null;
    }
    private string GetPetbotEffectsDescriptionText( string _perkID, int _perkRank )
    {   
        // Effect text is keyed by the rank-specific perk name from PerkUtils, not by the base id.
        string perkName = PerkUtils.GetPerkNameByRank( _perkID, _perkRank );

        string textKey = string.Format( "petbot_{0}_descr", perkName );

        string textName = TextManager.Translate( textKey );

        return textName;
    }

    private int GetNextRank( string _perkID )
    {
        return StateHelper.GetNextRank( _perkID );
    }

    
    private string GetNextPerkUpgradeID( string _perkID )
    {
        return StateHelper.GetNextPerkUpgradeID( _perkID );
    }

    private FriendlyGameResource GetNextPerkFriendlyResource( string _perkID )
    {
        return StateHelper.GetNextPerkFriendlyResource( _perkID );
    }


    private int GetNextRankReqLevel( string _perkID )
    {
        return StateHelper.GetNextRankLevelRequirement( _perkID );
    }

    

    private int GetPerkPointCost( string _perkID )
    {
        return StateHelper.GetPerkPointCost( _perkID );
    }


    /// <summary>
    /// ################## button state methods ###################
    /// </summary>        
    private void SetEquipButtonText( bool _isPerkEquipped )
    {
        if( _isPerkEquipped )
        {
            m_equipLbl.text = "UNEQUIP";
        }
        else
        {
            m_equipLbl.text = "EQUIP";
        }
    }

    // Setup State for Upgrade Button
    private void SetUpgradeButtonText( string _perkID, bool _isPerkRanked )
    {
        int cost = GetPerkPointCost( _perkID );

        // With cost 3 the label becomes the translated unlock or upgrade text plus " 3 ×", in
        // upper case, with the perk-point icon shown. With zero cost both are blanked.
        if( cost > 0 )
        {
            string baseText = _isPerkRanked ? "petbot_upgrade_button" : "petbot_unlock_button";

            string text = TextManager.Translate( baseText );

            string ptsString = string.Format(" {0} ×", cost);

            text += ptsString;

            m_upgradeLbl.text = text.ToUpperInvariant();

            m_perkPointsSprite.alpha = 1;
        }
        else
        {
            m_upgradeLbl.text = string.Empty;
            m_perkPointsSprite.alpha = 0;
        }

    }

    /// <summary>
    /// Shows exactly TotalRanks pips and hides the rest, then fills the first _number. The loops
    /// index m_rankSprites directly, so TotalRanks must not exceed the pip count. Example:
    /// TotalRanks 3 and _number 1 give pip 0 upgraded and pips 1 and 2 locked, with gradient labels
    /// at 0.75 alpha.
    /// </summary>
    private void SetRankSpritesUgraded( int _number )
    {
        for( int i = 0; i < m_rankSprites.Length; i++)
        {
            m_rankSprites[i].gameObject.SetActive( false );
        }
        int rankNumber = m_infoProvider.GetItem( m_perkID ).TotalRanks;
        for( int i = 0; i < rankNumber; i ++ )
        {
            m_rankSprites[i].gameObject.SetActive( true );
            m_rankSprites[i].alpha = 1;
        }

        // Repositions after changing which pips are active, so the grid lays out only the visible
        // ones.
        m_rankSpritesGrid.Reposition();
        for( int i = 0 ; i < _number; i ++ )
        {
            m_rankSprites[ i ].spriteName = "PetbotsPanel/rank_upgraded";
            m_rankLabels[i].applyGradient = false;
        }

        for( int i = _number ; i < rankNumber; i ++ )
        {
            m_rankSprites[ i ].spriteName = "PetbotsPanel/rank_locked";
            m_rankLabels[i].applyGradient = true;
            m_rankLabels[i].alpha = .75f;
        }
    }
    
    //Sprites for individual widget states

    private void SetEquipButton( bool _enable )
    {
        if( _enable )
        {
            m_equipButton.normalSprite = "PetbotsPanel/btn-equp";
            m_equipButton.hoverSprite  = "PetbotsPanel/btn-equip_d";
            m_equipButton.pressedSprite  = "PetbotsPanel/btn-equip_d";
        }
        else
        {
            m_equipButton.normalSprite = "PetbotsPanel/btn-equip_dis";
            m_equipButton.hoverSprite  = "PetbotsPanel/btn-equip_dis";
            m_equipButton.pressedSprite  = "PetbotsPanel/btn-equip_dis";
        }
    }

    private void SetUpgradeButton( bool _enable )
    {
        if( _enable )
        {
            m_upgradeButton.normalSprite = "PetbotsPanel/btn-upgrade";
            m_upgradeButton.hoverSprite  = "PetbotsPanel/btn-upgrade_d";
            m_upgradeButton.pressedSprite = "PetbotsPanel/btn-upgrade_d";
        }
        else
        {
            m_upgradeButton.normalSprite = "PetbotsPanel/btn-upgrade_d";
            m_upgradeButton.hoverSprite  = "PetbotsPanel/btn-upgrade_d";
            m_upgradeButton.pressedSprite = "PetbotsPanel/btn-upgrade_d";
        }
    }

    /// <summary>
    /// ###################### REPOSITION AND RESIZE SUBROUTINES  #######################
    /// </summary>
    private void RepositionRankTableFromGenDescr()
    {
        // Only growth moves the table; a shorter label leaves the offset at the zero set by
        // SetDefaultState. Example: height 90 against an original 60 gives offset 30, and with
        // multiplier 2 the table moves down 60.
        if( m_petbotGenDescrLbl.height > m_originalPerkDescriptionHeight ) //need to move this down
        {
            m_genDescrHeightOffset = m_petbotGenDescrLbl.height - m_originalPerkDescriptionHeight;
            
            Vector3 newPos = m_rankDescriptionTable.transform.localPosition;
            newPos.y = newPos.y - ( int ) ( m_genDescrHeightOffset* ResolutionHelper.GetSizeMultiplierFromXHDPI() );
            
            m_rankDescriptionTable.transform.localPosition = newPos;
        }
    }

    private void RepositionCurrRankDescription()
    {
        if(m_currentRankDescription.height > m_originalPerkCurrRankDescrHeight)
        {
            m_currRankDescrHeightOffset = m_currentRankDescription.height - m_originalPerkCurrRankDescrHeight;
            
            Vector3 nextRankContainerPosition = m_nextRankContainer.transform.localPosition;
            nextRankContainerPosition.y = nextRankContainerPosition.y - ( int ) ( m_currRankDescrHeightOffset * ResolutionHelper.GetSizeMultiplierFromXHDPI() );
            
            m_nextRankContainer.transform.localPosition = nextRankContainerPosition;
        }      
     
    }

    /// <summary>
    /// Two cases. A hidden next rank (alpha 0) collapses the space of both labels: label 30 plus
    /// description 40 gives offset -70, which moves the requirements and the button up 70 and
    /// shrinks the bevel. A taller description moves them down by its growth and enlarges the
    /// bevel.
    /// </summary>
    private void ResizeNextRankContainer()
    {
        if( m_nextRankLbl.alpha == 0 ) // not unlocked
        {
            m_nextRankDescrHeightOffset = - ( m_nextRankLbl.height + m_nextRankDescription.height );

            Vector3 reqsLblPosition = m_requirementsLbl.transform.localPosition;
            reqsLblPosition.y -= m_nextRankDescrHeightOffset;
            m_requirementsLbl.transform.localPosition = reqsLblPosition;

            Vector3 upgradeBtnPosition = m_upgradeButton.transform.localPosition;
            upgradeBtnPosition.y -= m_nextRankDescrHeightOffset;
            // Truncates y to a whole number after the move.
            upgradeBtnPosition.y = (int)upgradeBtnPosition.y; //lol
            m_upgradeButton.transform.localPosition = upgradeBtnPosition;

            m_subPanelBevel.height += ( int )( m_nextRankDescrHeightOffset * ResolutionHelper.GetSizeMultiplierFromXHDPI() );

        }
        else if( m_nextRankDescription.height > m_originalPerkNextRankDescrHeight ) // shorten the side panel a little
        {
            m_nextRankDescrHeightOffset = m_nextRankDescription.height - m_originalPerkNextRankDescrHeight;

            Vector3 reqsLblPosition = m_requirementsLbl.transform.localPosition;
            reqsLblPosition.y -= m_nextRankDescrHeightOffset;
            m_requirementsLbl.transform.localPosition = reqsLblPosition;

            Vector3 upgradeBtnPosition = m_upgradeButton.transform.localPosition;
            upgradeBtnPosition.y -= m_nextRankDescrHeightOffset;
            m_upgradeButton.transform.localPosition = upgradeBtnPosition;
            
            m_subPanelBevel.height += ( int )( m_nextRankDescrHeightOffset * ResolutionHelper.GetSizeMultiplierFromXHDPI() );
        }   
    }

    private void ResizePanel()
    {
        // Adds the three growth offsets. The frame uses the resolution multiplier and the
        // background does not: offsets 20+10+0 with multiplier 1.5 grow the frame by 45 and the
        // background by 30. A negative next-rank offset shrinks both.
        m_frameSpriteHeightOffset = ( int ) ( (m_genDescrHeightOffset + m_currRankDescrHeightOffset + m_nextRankDescrHeightOffset) * ResolutionHelper.GetSizeMultiplierFromXHDPI() );
        m_frameSprite.height += m_frameSpriteHeightOffset;

        m_bgHeightOffset = m_genDescrHeightOffset + m_currRankDescrHeightOffset + m_nextRankDescrHeightOffset;
        m_background.height += m_bgHeightOffset;
    }

    private void ShrinkPanel()
    {
        // Removes the whole bevel height from the frame directly. The background gets the same
        // amount divided by the multiplier, to match the unscaled units ResizePanel uses for it:
        // bevel 150 with multiplier 1.5 removes 100.
        m_frameSprite.height = m_frameSprite.height - m_subPanelBevel.height;

        m_background.height -= (int)( m_subPanelBevel.height / ResolutionHelper.GetSizeMultiplierFromXHDPI() );//I NEED A TYPOLOGY FOR GAMEOBJECT-NATIVE OR LOCAL V BUILD-REFERENCED RESOLUTION-REFERENCED
    }

    private int GetUnlockLevel( string _perkID )
    {   
        return StateHelper.GetNextRankUnlockLevel( _perkID );
    }

    /// <summary>
    /// Gives progress between the level requirements of the previous and the next rank. Example:
    /// next rank 2 needs level 10 (2000 XP) and rank 1 needs level 5 (500 XP); with 1250 XP the
    /// result is (1250-500)/(2000-500) = 0.5. For next rank 1 the lower bound is 0 XP, and once the
    /// previous rank reaches TotalRanks the result is 1.
    /// </summary>
    private float GetXPToLevelPercentage( string _perkID )
    {
        IPerkInfo info = m_infoProvider.GetItem( _perkID );

        int targetRank = GetNextRank( _perkID );
        int prevRank = targetRank == 1 ? 0 : targetRank - 1;

        if( prevRank < info.TotalRanks )
        {
            int nextRankLevelRequirement = info.GetUnlockAvailabilityLevel( targetRank );
            int prevRankLevelRequirement = prevRank == 0 ? 0 : info.GetUnlockAvailabilityLevel( prevRank );

            int xpRequiredForNextRank = GetXPToLevel( nextRankLevelRequirement );
            int xpRequiredForPrevRank = prevRankLevelRequirement == 0 ? 0 : GetXPToLevel( prevRankLevelRequirement );
            int currXP = GetCurrentXP();

            int xpSincePrevRank = currXP - xpRequiredForPrevRank;
            int xpRequiredForNextRankSincePrevRank = xpRequiredForNextRank - xpRequiredForPrevRank;
            return xpSincePrevRank / ( float ) xpRequiredForNextRankSincePrevRank;
        }
        else
        {
            return 1;
        }
    }

    private int GetCurrentXP()
    {
        // Fetches the progress service again here instead of using the cached m_progressProvider.
        IProgressStatsProvider progProvider = ValleRia.Application.ServicesByType.GetService< IProgressStatsProvider >();
        return progProvider.XP;
    }

    private int GetXPToLevel( int _level )
    {
        int xpRequired = ValleRia.Application.ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().GetXPAtLevel( _level );
        return xpRequired;
    }

    private IPair<string,int> GetNextRankInfoLevelRequirement( string _perkID )
    {
        return StateHelper.GetNextRankInfoLevelRequirement( _perkID );
    }

    private void CheckApplyTutorialOnOpen()
    {
        // Each tutorial hook asks the guided flow for an action and runs it at once; on open it
        // also passes the owned rank.
        ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotInfoPanelOpened( m_perkID, m_stateProvider.GetOwnedPerkRank( m_perkID ) ).Execute();
    }

    private void CheckApplyTutorialOnUnlock()
    {
        ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotUnlocked( m_perkID ).Execute();
    }

    private void CheckApplyTutorialOnAddedToInventory()
    {
        ValleRia.Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotAddedToInventory( m_perkID ).Execute();
    }
}
