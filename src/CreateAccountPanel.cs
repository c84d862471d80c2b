using ZENLALIA;
using ZENLALIA.Flow;
using ValleRia.Actions;
using UnityEngine;
/// <summary>
/// Panel is responsible for connecting player to the social network and saving his user data at the same time.
/// Call appropriate Init method and define success and failure methods.
/// </summary>
public class CreateAccountPanel : AbstractPanel {
    #region Private members
    private const string SND_WOODEN_PANEL_OPEN = "SND_WOODEN_PANEL_OPEN";
    private const string SND_WOODEN_PANEL_CLOSE = "SND_WOODEN_PANEL_CLOSE";

    /// <summary>
    /// What state is the panel in.
    /// </summary>
    private enum State {ConnectUpsell, ConnectReward};

    private UIButton       m_fbButton;                                       //Connect to FB button.
    private UIButton       m_googleButton;                                   // Connect to Google + button.
	private UIButton       m_guestButton;                                    //Continue as guest button.
    private UIButton       m_rewardOkBtn;
    private UIButton       m_closeButton;                                    //Close panel button.
    private UIButton       m_solidBGButton;
    private IAction        m_onConnectSuccess;                               //Caled when connecting and getting/saving user data has succeeded.
    private IAction        m_onConnectFailure;                               //Caled when connecting or getting/saving user data has failed.
	private IAction        m_onCancel;                                       //Called when "Guest" button is pressed
    private IAction        m_onReward;                                       //Called when "Ok'd" the reward panel.
    private UIWidget       m_accountConnectUpsell;                           //Account connect upsell
    private UIWidget       m_accountConnectReward;                           //Acccount connect reward
    private State          m_state = State.ConnectUpsell;                    //What state is the panel in.
	private bool 		   m_requireAnswer = true;							 //Whether the user is required to answer, or can simply close the panel
    #endregion

    #region public methods
    /// <summary>
    /// Initializer for "connect or continue" state.
    /// </summary> 
    /// <param name="_onConnectSuccess">Method called on success</param>
    /// <param name="_onConnectFailure">Method called of failure.</param>
    /// <param name="_onCancel">Method called on continuing as guest.</param>
    /// <param name="_requireAnswer">If true will show a confirmation panel before continuing as guest.</param>
	public void Initialize(IAction _onConnectSuccess, IAction _onConnectFailure, IAction _onCancel = null, bool _requireAnswer = true){
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
        m_onConnectSuccess = _onConnectSuccess;
        m_onConnectFailure = _onConnectFailure;
		m_onCancel = _onCancel;
		m_requireAnswer = _requireAnswer;
		m_state = State.ConnectUpsell;
		// Both Initialize overloads set m_state before InitPanel, because SetupPanels and
		// Reposition read it during initialization.
		InitPanel();
	}
    
    //<summary>
    /// Initializator for "reward" state.
    /// </summary> 
    /// <param name="_onReward">Method called on when player gets user data.</param>
	public void Initialize(IAction _onReward){
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_OPEN);
        m_onReward = _onReward;
		// Only m_onReward is set here, so the connect, failure and cancel actions keep whatever an
		// earlier call left in them.
		m_state = State.ConnectReward;
		InitPanel();
	}
    #endregion

    #region Overriders
    protected override void InitializeCustom() {
        SetupReferences();
        SetupPanels();
        SetupHandlers();
        Reposition();
    }
    /// <summary>
    /// Only the upsell layout is raised, by 52 local units. The shift adds to the current position,
    /// so every initialization moves the panel up again.
    /// </summary>
    void Reposition() {
        if(m_state == State.ConnectUpsell) {
            Vector3 pos = transform.localPosition;
            pos.y += 52;
            transform.localPosition = pos;
        }
    }
    protected override void OnCloseCustom() {
        SoundManager.instance.PlaySoundOnce(SND_WOODEN_PANEL_CLOSE);
    }
    protected override void DisableCustom() {}
    protected override void EnableCustom() {}
    protected override PanelActions DefaultActionPack {
        get {
            return new PanelActions();
        }
    }
    public override string PanelID {
        get {
            return "CreateAccountPanel";
        }
    }
    #endregion

    #region Setup Methods
    private void SetupReferences() {
        var upsellTr = transform.Find("account-connect-upsell");
        var rewTr = transform.Find("account-connect-reward");
        m_accountConnectUpsell = upsellTr.GetComponent<UIWidget>();
        m_accountConnectReward = rewTr.GetComponent<UIWidget>();
        // The Google button is resolved through SignInPanelUtils and is hidden afterwards when
        // Google sign-in is not supported. The Facebook button is looked up directly and always
        // stays visible.
        m_fbButton = upsellTr.Find("footer_tbl").Find("fb_btn").GetComponent<UIButton>();
        m_googleButton = SignInPanelUtils.UpdateGoogleSignInButton(upsellTr.Find("footer_tbl"));
		m_guestButton = upsellTr.Find("guest_btn").GetComponent<UIButton>();
        m_rewardOkBtn = rewTr.Find("ok_btn").GetComponent<UIButton>();
		m_solidBGButton = transform.Find("solidBlackFullScreenBG").GetComponent<UIButton>();

        if(!ZENLALIASocialUtils.IsGoogleSignInSupported()) {
            m_googleButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Both sections are hidden first so that exactly one of them is active for the current state.
    /// </summary>
    private void SetupPanels() {
        m_accountConnectReward.gameObject.SetActive(false);
        m_accountConnectUpsell.gameObject.SetActive(false);

        switch(m_state) {
            case State.ConnectUpsell: m_accountConnectUpsell.gameObject.SetActive(true); break;
            case State.ConnectReward: m_accountConnectReward.gameObject.SetActive(true); break;
        }
    }
    private void SetupHandlers() {
        // Handlers are attached to both sections whatever the state, but only the buttons of the
        // active section can be pressed.
        m_fbButton.onTouchOff.Add(new EventDelegate(this, "OnFBConnectPressed"));
        m_googleButton.onTouchOff.Add(new EventDelegate(this, "OnGoogleConnectPressed"));
		m_guestButton.onTouchOff.Add(new EventDelegate(this, "OnGuestPressed"));
        m_rewardOkBtn.onTouchOff.Add(new EventDelegate(this, "OnRewardPressed"));
        m_solidBGButton.onTouchOff.Add(new EventDelegate(this, "OnClosePressed"));
    }
    #endregion
	
    #region Callbacks
    private void OnFBConnectPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("FBConnect");
        ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("AccountConnect");

        ConnectToFB();
    }
    private void OnGoogleConnectPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("GoogleConnect");
        ZENLALIAAnalytics.instance.UpsellPanelResponseConvert("AccountConnect");
        
        ConnectToGoogle();
    }
    private void OnGuestPressed() {
        SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN); 
        ZENLALIAAnalytics.instance.UpsellPanelResponseAbort("AccountConnect");
        ConfirmContinueAsGuest();
    }
    /// <summary>
    /// The reward action runs before Close, while the panel is still open.
    /// </summary>
    private void OnRewardPressed() {
        CheckGiveReward();
        Close("auto");
    }
    /// <summary>
    /// Tapping the background finishes the reward state like OK. In the upsell state it skips the
    /// guest confirmation, even when m_requireAnswer is true.
    /// </summary>
    private void OnClosePressed() {
        if(m_state == State.ConnectReward) {
            CheckGiveReward();
            Close("auto");
        }else {
            ContinueAsGuest();
        }
    }
    #endregion

    #region Internal methods
	private void CheckGiveReward() {
        if(m_onReward != null)
            m_onReward.Execute();
	}
	private void ExecuteOnCancel() {
		if (m_onCancel != null)
			m_onCancel.Execute();
	}
	/// <summary>
	/// This runs Close before the reward action, the reverse of OnRewardPressed.
	/// </summary>
	private void OnReward() {
        Close("auto");
        if(m_onReward != null)
            m_onReward.Execute();
    }

    // Connecting
    private void ConnectToFB() {
        ZENLALIAAnalytics.instance.ConnectToFacebook(string.Format("UpsellPanel:{0}", "FBConnect"));
        ACBFBLumHelper.Instance.Login(OnSuccess, OnFBFailure);
    }
    private void ConnectToGoogle() {
        ZENLALIAAnalytics.instance.ConnectToGoogle(string.Format("UpsellPanel:{0}", "GoogleConnect"));
        ZENLALIAGoogleAccountHelper.Instance.Login( OnSuccess, OnGoogleFailure );
    }

	/// <summary>
	/// With m_requireAnswer a confirmation panel is shown first. Declining it leaves this panel
	/// open, and m_onCancel is not called.
	/// </summary>
	private void ConfirmContinueAsGuest(){
		if (m_requireAnswer) {
			ActionFactory
				.CreateShowConfirmationPanel ( 
					TextManager.Translate ("guestWarning") ,
					TextManager.Translate ("btnGuest"), 
					TextManager.Translate ("btnBack"), 
					string.Empty,
					  delegate( GenericPanel.Notification n ){
						if( n.accepted ){
							ContinueAsGuest();
						}
					},
					null ).Execute();
		}else{
			ContinueAsGuest();
		}
	}
	/// <summary>
	/// Closing in the reward state does not call m_onCancel. That action only applies to the upsell
	/// choice.
	/// </summary>
	private void ContinueAsGuest(){
        Close("auto");
		if(m_state == State.ConnectUpsell)
			ExecuteOnCancel();
	}

    
     // Callbacks form ZENLALIA. 	
    private void OnSuccess() {
        if(m_onConnectSuccess != null)
            m_onConnectSuccess.Execute();
        Close("auto");
	}
    /// <summary>
    /// A Facebook failure shows a notification, but this panel is not closed. The player can retry
    /// or choose guest.
    /// </summary>
    private void OnFBFailure() {
        GenericPanel.CreateNotificationPanel(
                    TextManager.Translate("fbConnectionFailure"),
                    TextManager.Translate("btnOK"),
                    callback: null);

        if(m_onConnectFailure != null)
            m_onConnectFailure.Execute();
    }
    /// <summary>
    /// Google failures show no message, and the error string is ignored. Only the failure action
    /// runs.
    /// </summary>
    private void OnGoogleFailure( string _error ) {
        if(m_onConnectFailure != null)
            m_onConnectFailure.Execute();
    }

#endregion
}
