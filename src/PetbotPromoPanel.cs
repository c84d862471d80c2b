/*
 * Shows a popup for a pet bot reward in one of three variants, choosing title, description and
 * button text keys by a variant prefix. For the just-unlocked variant, once the panel is ready it
 * registers for events and asks for the ranked perk resource to be collected. Closing then waits
 * for both a button press and a matching "collect" transaction, with loading gears shown in
 * between. The other variants can close on the first press. On close, the guided flow is notified
 * and the optional callback runs; with no callback, the just-unlocked variant then opens the
 * profile panel on the perks tab.
 */
using System;

using ValleRia;
using Application = ValleRia.Application;
using ValleRia.Actions;
using ValleRia.Events;

using ZENLALIA;
using ZENLALIA.Flow;

using Brimenex.Core;
using Brimenex.Events;

using ValleRia.Logging;

public class PetbotPromoPanel : AbstractPanel, IEventReceiver
{
	public enum Variant
	{
		JustUnlocked,
		UnlockNextLevel,
		UnlockLater
	}

	public const string Name = "PetbotPromoPanel";
	
	private PetbotPromoPanel.Variant m_variant;
    private PerkRewardInfo m_reward;
    /// <summary>
    /// This array is indexed by (int)Variant, so its order must match the enum declaration order,
    /// and any new variant needs a prefix here.
    /// </summary>
    private readonly string[] kPrefixes = new string[]
    {
        "justUnlocked",
        "unlocksNextLevel",
        "unlocksLater"
    };

    private UISprite m_icon;
    private UIButton m_solidBGButton;
    private UIWidget m_petbotPanel;
    private UILabel m_titleLbl;
    private UILabel m_descNameLbl;
    private UILabel m_descInfoLbl;
    private UIButton m_btnOK;
    private UILabel m_btnLbl;
    private IAction m_onClose;
    /// <summary>
    /// m_readyToClose and m_buttonPressed are the two conditions CheckClose waits for. They can
    /// become true in either order, button first or transaction first.
    /// </summary>
    private bool m_readyToClose;
    private bool m_buttonPressed;

    #region Lifecycle Methods
    /// <summary>
    /// All per-show state is reset here before references, handlers and texts are set up, so
    /// Initialize must come before the panel becomes ready.
    /// </summary>
    public void Initialize(PetbotPromoPanel.Variant _variant, PerkRewardInfo _reward, IAction _onClose = null)
    {
        m_variant = _variant;
        m_reward = _reward;
        m_onClose = _onClose;
        m_readyToClose = false;
        m_buttonPressed = false;

        SetupReferences();
        SetupHandlers();
        InitPanel();
        Refresh();
    }
    
    private void SetupReferences()
    {
        m_icon = transform.FindChild("bg").FindChild("icon").GetComponent<UISprite>();
        m_solidBGButton = transform.FindChild("solidBlackFullScreenBG").GetComponent<UIButton>();

        m_petbotPanel = transform.FindChild("petbot-panel").GetComponent<UIWidget>();
        m_titleLbl = m_petbotPanel.transform.FindChild("title_lbl").GetComponent<UILabel>();
        m_descNameLbl = m_petbotPanel.transform.FindChild("desc_lbl_name").GetComponent<UILabel>();
        m_descInfoLbl = m_petbotPanel.transform.FindChild("desc_lbl_info").GetComponent<UILabel>();
        m_btnOK = m_petbotPanel.transform.FindChild("btn_ok").GetComponent<UIButton>();
        m_btnLbl = m_btnOK.transform.FindChild("btn_lbl").GetComponent<UILabel>();
    }

    private void SetupHandlers()
    {
        // Both the full-screen background and the OK button call OnOK, looked up by its method
        // name string, so renaming OnOK breaks both handlers.
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnOK"));
        m_btnOK.onTouchOff.Add(new EventDelegate(this, "OnOK"));
    }

    protected override void ExecuteOnReadyCustom()
    {
        if(m_variant == Variant.JustUnlocked)
        {
            m_readyToClose = false;
            LuminusDispatchProxy.Instance.AddListener(this);
            // FullPetbotID combines the perk ID and rank, and HandleTransactionComplete looks for
            // this same string in the transaction's resource list.
            ZENLALIALumHelper.Instance.CollectResource(FullPetbotID);
        }
        else
        {
            m_readyToClose = true;
        }

        Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotPromoShown(m_variant, m_reward).Execute();
    }

    protected override void OnHardwareBtnPressed()
    {
        OnOK();
    }

    private void OnOK()
    {
        // play sound
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);

        // show loading gears while waiting for pet bot unlock to save
        if(!m_buttonPressed && m_variant == Variant.JustUnlocked && !m_readyToClose)
        {
            ActionFactory.CreateShowLoadingGears().Execute();
        }

        m_buttonPressed = true;
        CheckClose();
    }

    private void CheckClose()
    {
        if(m_buttonPressed && m_readyToClose)
        {
            // The listener is removed on every close path; the other variants never added one.
            LuminusDispatchProxy.Instance.RemoveListener(this);
            ActionFactory.CreateHideLoadingGears().Execute();

            Application.ServicesByType.GetService<IGuidedGameFlow>().OnPetbotPromoClosing(m_variant, m_reward).Execute();

            if(m_onClose != null)
            {
                m_onClose.Execute();
            }
            Close();
        }
    }
    #endregion


    #region IPanel Implementation
    protected sealed override void InitializeCustom()
    {
        SoundManager.instance.PlaySoundOnce("SND_SHOP_PANEL_OPEN");
    }

    protected sealed override void EnableCustom()
    {
    }

    protected sealed override void DisableCustom()
    {
    }

    protected sealed override void OnCloseCustom()
    {
        SoundManager.instance.PlaySoundOnce("SND_SHOP_PANEL_CLOSE");

        // The profile redirect happens only for the just-unlocked variant, and only when
        // NullAction.ActionIsNull reports that no close action was supplied.
        if(m_variant == Variant.JustUnlocked && NullAction.ActionIsNull(m_onClose))
        {
            HandleJustUnlockedClose();
        }
    }

    protected override void OpenSection(string _sectionID)
    {
    }

    // IPanel property implementations
    protected sealed override PanelActions DefaultActionPack
    {
    	get { return new PanelActions(); }
    }

    // Top level IPanel property implementations
    public override string PanelID
    {
    	get { return Name; }
    }
    #endregion


    #region Local Helper Methods
    private void HandleJustUnlockedClose()
    {
        ShopPanelActions shopActionPack = new ShopPanelActions();
        // A one-shot action pack makes the profile panel open on the perks tab.
        shopActionPack.InitialSection = ProfilePanel.Tab.Perks.ToString();
        ActionFactory.CreateSetActionPackOnce("ProfilePanel", shopActionPack).Execute();
        ActionFactory.CreateShowProfilePanel().Execute();
    }

    private void HandleTransactionComplete(TransactionComplete _event)
    {
        // Only "collect" transactions are considered. Readiness is set whenever the resource list
        // contains this pet bot's ID, whether or not the transaction succeeded; a failure is only
        // logged, so the panel can still close.
        if(_event.Results != null && _event.Results.TransactionParams != null && _event.Results.TransactionParams.rule == "collect")
        {
            if(_event.Results.TransactionParams.resourceList.Contains(FullPetbotID))
            {
                m_readyToClose = true;
                CheckClose();
            }

            if(!_event.Results.Success)
            {
                Logger.Error("There was an error while trying to unlock " + FullPetbotID);
            }
        }
    }

    #region Refresh Helper Methods
    protected void Refresh()
    {
        RefreshTitle();
        RefreshIcon();
        RefreshTexts();
        RefreshButton();
    }

    protected void RefreshTitle()
    {
        m_titleLbl.text = GetTitleText().ToUpper();
    }

    protected void RefreshIcon()
    {
        // The atlas path and sprite name are both built from the perk ID, so each pet bot needs a
        // matching upsell_icon asset.
        SceneUtils.LoadAtlas(m_icon, "Prefabs/DummyAtlases/Petbots/petbots/upsell_icon-" + PetbotID, "Panels/UpsellPromo/icons/petbots/", "upsell_icon-" + PetbotID, PetbotID);
    }

    protected void RefreshTexts()
    {
        string description1 = GetDescText(1);
        m_descNameLbl.text = description1;

        string description2 = GetDescText(2);
        m_descInfoLbl.text = description2;
    }

    protected void RefreshButton()
    {
        string btnText = GetButtonText();
        m_btnLbl.text = btnText.ToUpperInvariant();
    }
    #endregion

    #region Get Helper Methods
    private string GetPrefix()
    {
        return kPrefixes[(int)m_variant];
    }

    private string GetDescText(int _index)
    {
        // For example, variant UnlockNextLevel, PerkID "TokenMultiplier" and index 2 give the key
        // "unlocksNextLevel_TokenMultiplier_descr2".
        string key = string.Format("{0}_{1}_descr{2}", GetPrefix(), PetbotID, _index);
        return TextManager.Translate(key);
    }

    private string GetTitleText()
    {
        string key = string.Format("{0}_title", GetPrefix());
        string unlock = TextManager.Translate(key);
        // Only UnlockLater formats the reward level into the translated title, so only that
        // title's text may contain a {0} placeholder.
        if(m_variant == PetbotPromoPanel.Variant.UnlockLater)
            return string.Format(unlock, m_reward.Level);
        else
            return unlock;
    }

    private string GetButtonText()
    {
        string key = string.Format("{0}_btn", GetPrefix());
        return TextManager.Translate(key);
    }

    private string GetFullReferrer(string _referrer)
    {
        return AnalyticsHelper.GetClosePanelFullReferrer(_referrer);
    }

    private string FullPetbotID
    {
        get { return ZENLALIA.Perks.PerkUtils.GetPerkNameByRank(PetbotID, PetbotRank); }
    }

    private string PetbotID
    {
        get { return m_reward.PerkID; }
    }

    private int PetbotRank
    {
        get { return m_reward.Rank; }
    }
    #endregion
    #endregion


    #region IEventReceiver Implementation
    /// <summary>
    /// Events are filtered by their type string before being cast to TransactionComplete.
    /// </summary>
    public void notify(Event _event)
    {
        if(_event.type == "TransactionComplete")
        {
            HandleTransactionComplete(_event as TransactionComplete);
        }
    }
    #endregion
}
