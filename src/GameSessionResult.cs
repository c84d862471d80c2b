/*
 * Base for end-of-session result screens: subclasses hand it the session results through Setup and
 * fill in the input and display hooks, while it supplies back and forward navigation, Facebook
 * score sharing and perk display. Navigation comes from scene events: notify stores the back
 * action, wrapped with an exit-scene analytics call, and the forward action, which ForwardAction
 * passes through the guided game flow service when read. A share runs FbButtonnTapped, then
 * ShareOnFacebook, then FbShareFinished, which branches to success, a retry panel or a log line;
 * success sets a flag that blocks further shares. Start registers this object with the ad
 * publisher and dispatch proxy, and OnDestroy removes both registrations.
 */
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Flow;
using ZENLALIA.Perks;
using ZENLALIA.Perks.Display;
using Brimenex.Core;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Ads;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Sharing;
using static ValleRia.Sharing.ShareEvent;
using UnityEngine;

/// <summary>
/// Game session result base class
/// </summary>
public class GameSessionResult : GraphicLayer
{
	public AudioClip SND_ID_SPROCKET_TIME_NOTICE;
	public AudioClip SND_ID_BADGE_AWARD_GOLD;			// Badge animation sound id
	public AudioClip SND_ID_BADGE_AWARD_SILVER;			// Badge animation sound id
	public AudioClip SND_ID_BADGE_AWARD_BRONZE;			// Badge animation sound id
	public AudioClip SND_ID_SPROCKET_TOO_LOW;
	public AudioClip SND_ID_SPROCKET_LIST_BOTTOM;		// Sound id for sprocket notification for the leadership board
	public AudioClip SND_ID_SPROCKET_FIRST_POS;			// Sound id for sprocket notification for the leadership board
	public AudioClip SND_ID_SPROCKET_SECOND_POS;		// Sound id for sprocket notification for the leadership board
	public AudioClip SND_ID_SPROCKET_THIRD_POS;			// Sound id for sprocket notification for the leadership board

	public GameObject	armClock;
	public GameObject	armStick;
	public GameObject	headFront;
	public GameObject	headSide;
	public Transform	sprocketPanel;
	public Transform	sprocketBubble;
	public UISprite		sprocketBubbleBG;
	public UILabel		sprocketLabel;
	public Transform	backButton;
	public UISprite		backButtonCont;
	public Transform	playAgainBtn;
	public UILabel		playAgainBtnLabel;
	public UISprite		playAgainBtnCont;
	public UISprite		leaderbardsBtn;
	public UISprite		tokenIconSpr;
	public Transform	scoreMenu;
	public Transform	fbBtn;
	public Transform	lbBtn;
	public GameObject	sharePanel;

	public UISprite		badgeSprite;
	public UILabel		tokensLabel;
	public UILabel		bonusLabel;
	public UILabel		bestStreackLevelLabel;
	public UILabel		titleLabel;

	protected static readonly string kConfirmationPanelPackageJustBecameAvailable = "panel_became_available";
	protected static readonly string kConfirmationPanelFirstTokensEarned = "first_tokens_earned";

	/// <summary>
	/// Reads go through element 0 (SessionMode, the share and its analytics), so Setup must be
	/// given a non-empty list before any of those run.
	/// </summary>
	private IList<GameResultInfo>		m_gameResultInfo;
	private SessionStateChange			m_stateChange;
	private PerkDisplayHelper			m_perkDisplayHelper;
	/// <summary>
	/// Null until a DefineSceneActions event arrives; a real action from that event is stored
	/// wrapped so the exit-scene analytics call runs first.
	/// </summary>
	private IAction						m_backAction;
	/// <summary>
	/// Stored exactly as the event supplied it; within this class it is read only through
	/// ForwardAction.
	/// </summary>
	private IAction						m_forwardAction;
	/// <summary>
	/// Set only after a successful share; once true, the Facebook button shows an already-shared
	/// notice instead of sharing again.
	/// </summary>
	protected bool						m_shareSuccessful;

	private void Awake()
	{
		OnSceneStarted();
	}

	private void Start()
	{
		// Both listener registrations are removed in OnDestroy; the perk helper is built on the
		// parent of this object rather than on the object itself.
		ServicesByType.GetService<IAdPublisher>().AddListener(this);
		LuminusDispatchProxy.Instance.AddListener(this);
		m_perkDisplayHelper = PerkDisplayHelperFactory.CreateResultsHelper(this.gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Subclasses call this to hand over the results; the state change is optional and stays null
	/// when omitted.
	/// </summary>
	protected void Setup(IList<GameResultInfo> _gameResultInfo, SessionStateChange _stateChange = null)
	{
		m_gameResultInfo = _gameResultInfo;
		m_stateChange = _stateChange;
	}

	protected IList<GameResultInfo> SessionResults
	{
		get
		{
			return m_gameResultInfo;
		}
	}

	protected SessionStateChange StateChange
	{
		get
		{
			return m_stateChange;
		}
	}


	/// <summary>
	/// The back key is ignored while touch is disabled; otherwise it runs whatever back action the
	/// last DefineSceneActions event supplied.
	/// </summary>
	public override void OnKeyBack()
	{
		if (isTouchEnabled)
		{
			Flow.Instance.RunAction(m_backAction);
		}
	}

	/// <summary>
	/// Removes the registrations made in Start, destroys the status panel, then lets the base layer
	/// clean up.
	/// </summary>
	private void OnDestroy()
	{
		SW.Alerts.RemoveListener(this);
		ServicesByType.GetService<IAdPublisher>().RemoveListener(this);
		LuminusDispatchProxy.Instance.RemoveListener(this);
		StatusPanelManager.DestroyPanel();
		base.OnDestroy();
	}

	protected virtual void ProceedFlow()
	{
	}

	protected IAction BackAction
	{
		get { return m_backAction; }
	}

	/// <summary>
	/// Computed on every read: the guided game flow service receives the session mode and the
	/// stored forward action and returns the action to run.
	/// </summary>
	protected IAction ForwardAction
	{
		get{ return ServicesByType.GetService<IGuidedGameFlow>().OnSessionComplete(SessionMode, m_forwardAction); }
	}

	protected PlaySessionMode SessionMode
	{
		get { return m_gameResultInfo[0].mode; }
	}

	/// <summary>
	/// The share analytics event is logged when the share starts, before its outcome is known;
	/// completion is logged separately in FBShareSuccess.
	/// </summary>
	public void FbButtonnTapped()
	{
		if(isTouchEnabled)
		{
			if (!m_shareSuccessful)
			{
				ShareOnFacebook();
				ZENLALIAAnalytics.instance.FacebookShare(m_gameResultInfo[0]);
			}
			else
			{
				ActionFactory.CreateShowNotificationPanel(TextManager.Translate("msg_already_shared"), TextManager.Translate("btnOK")).Execute();				
			}
		}
	}	

	private void ShareOnFacebook()
	{
		// On the success branch loading gears are hidden and the first result is published with
		// FbShareFinished as its callback; on the cancel branch gears are hidden and input is
		// reactivated.
		ActionFactory.CreateConnectionBasedAction(//success
			new SequencialCompositeAction(ActionFactory.CreateHideLoadingGears(), 
				                              new DelegateAction(() => ZENLALIAFacebookHelper.Instance.PublishScore(m_gameResultInfo[0], FbShareFinished))),
			//cancel
			new SequencialCompositeAction(ActionFactory.CreateHideLoadingGears(), new DelegateAction(ActivateInput)),
			null).Execute();
	}

	protected void FbShareFinished(ShareResult _result)
	{
		// The aspect-ratio check runs first for every outcome; result values other than the three
		// handled below only produce the log line.
		CheckAndFixForAspectRatioNoBorders();
		
		Debug.Log("FB Share Finished. Result: " + _result);
		switch(_result)
		{
			case ShareResult.Success:
				FBShareSuccess();
				break;
			case ShareResult.Failure:
				FBShareFailure();
				break;
			case ShareResult.CancelledByUser:
				FBShareCancelled();
				break;
		}
	}

	private void FBShareSuccess()
	{
		// Completion analytics and the reward panel come first; the flag is set last, after which
		// repeat taps get the already-shared notice.
		ZENLALIAAnalytics.instance.FacebookShareComplete(m_gameResultInfo[0]);

		ShowFacebookRewardPanel();
        ZENLALIALumHelper.Instance.CollectResource("FacebookShare");
		ActionFactory.CreateHideLoadingGears().Execute();
		m_shareSuccessful = true;
	}

	private void ShowFacebookRewardPanel()
	{
		// The flag is only read here; the account reward panel appears while it is false.
		string FB_FIRST_PLAY_REWARD = "show_fb_reward_first_time";
		IPerUserFlagMgr FlagMgr = ServicesByType.GetService<IPerUserFlagMgr>();
		if (!FlagMgr.GetFlag(FB_FIRST_PLAY_REWARD))
			ActionFactory.CreateShowAccountRewardPanel().Execute();
	}

	private void FBShareFailure()
	{
		// Accepting this panel retries the share and declining reactivates input; both responses
		// arrive in FacebookConfirmationPanel.
		GenericPanel.CreateConfirmationPanel(  TextManager.Translate("fbShareFailure")
		                                     , TextManager.Translate("btnRetry")
		                                     , TextManager.Translate("btnCancel")
		                                     , "FBShareFailed_Retry"
		                                     , FacebookConfirmationPanel);
	}

	private void FBShareCancelled()
	{
		ValleRia.Logging.Logger.Info("User cancelled Facebook share.");
	}

	private void FacebookConfirmationPanel(GenericPanel.Notification notif)
	{
		if (notif.accepted)
		{
			// Invoke finds the method by its name string, so renaming ShareOnFacebook would stop
			// the retry from running.
			Invoke("ShareOnFacebook",0.1f);
		}
		else
		{
			EnableTouchAfterFacebook(notif);
		}
	}

	private void EnableTouchAfterFacebook(GenericPanel.Notification notif)
	{
		ActivateInput();
	}

	protected void ShowAppliedPerk(PerkExecutionEvent _event)
	{
		m_perkDisplayHelper.DisplayAppliedPerk(_event);
	}

	private void EnableLeaderBoardsBtn()
	{
		lbBtn.GetComponent<Collider2D>().enabled = true;
	}

	public virtual void OnLeaderboardBtn()
	{
		ZENLALIAAnalytics.instance.ShowLeaderboards(AppCommon.GetDefaultGamingNetworkID());
	}

	public override void notify(ValleRia.Events.Event _event)
	{
		if (_event.type == "DefineSceneActions")
		{
			DefineSceneActionsEvent typedEvent = _event as DefineSceneActionsEvent;
			// A null or NullAction back action is stored unchanged; any other is wrapped so
			// ZENLALIAAnalytics.ExitScene runs with this object before it.
			if(typedEvent.BackAction == null ||
			   typedEvent.BackAction is NullAction)
			{
				m_backAction = typedEvent.BackAction;
			}
			else
			{
				m_backAction = new SequencialCompositeAction(
					new DelegateAction<object>(ZENLALIAAnalytics.instance.ExitScene, this),
					typedEvent.BackAction);
			}
			m_forwardAction = typedEvent.ForwardAction;
		}
		else if(_event.type == "DefineSceneButtonAttr")
		{
			DefineSceneButtonAttributesEvent typedEvent = _event as DefineSceneButtonAttributesEvent;
			// Both text actions run immediately; this class keeps neither.
			typedEvent.BackTextAction.Execute();
			typedEvent.ForwardTextAction.Execute();
		}
		else if(_event.type == "ProfilePanelEvent")
		{
			HandleProfilePanelEvent(_event as ProfilePanelEvent);
		}
	}

	private void HandleProfilePanelEvent(ProfilePanelEvent _event)
	{
		// A Shown event hides this screen; any other type shows it again and also stops listening
		// to that panel.
		bool panelDisplayed = (_event.EventType == ProfilePanelEvent.Type.Shown);
		
		if(!panelDisplayed)
		{
			_event.Panel.RemoveListener(this);
		}
		
		ShowOnOtherPanel(!panelDisplayed);
	}

	/// <summary>
	/// Default behaviour only re-enables input.
	/// </summary>
	protected virtual void OnResultsShown()
	{
		ActivateInput();
	}

	/// <summary>
	/// These hooks are empty here for subclasses to supply; this class calls ActivateInput after a
	/// cancelled or declined share and ShowOnOtherPanel around profile panels.
	/// </summary>
	protected virtual void ActivateInput()
	{
	}

	protected virtual void DeactivateInput()
	{
	}

	protected virtual void ShowOnOtherPanel(bool _show)
	{
	}
}
