/*
 * Runs the shared part of the results screen: a title label and three buttons for sharing, opening
 * the token shop and watching a rewarded video. Awake binds the buttons and fills their token
 * labels, and Initialize, called by the results scene, sets the title and context and builds the
 * ad player and the shop action. Each button handler plays a click sound and sends analytics
 * tagged with the context before it acts. Video outcomes come back as events through notify, which
 * either offers another ad leading back to WatchAds or shows a failure notice.
 */
using UnityEngine;
using ValleRia.Core;
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Application;
using System;

public class CommonResults : UnityEngine.MonoBehaviour, IEventReceiver
{
	#region Components

	private UILabel m_resultsTitleLbl;
	private UILabel m_fbShareLbl;
	private UILabel m_videoLbl;
	private UIButton m_btnFb;
	private UIButton m_btnDuplicator;
	private UIButton m_btnVideo;

	#endregion Components


    #region Members

    private string m_title;
	private string m_context;
	private string m_rewardID;
	private ZENLALIA.RewardedAdPlayer m_adPlayer;
	private IAction m_fbButtonAction;
	private IAction m_duplicatorButtonAction;

	#endregion Members

	#region Mono

	private void Awake()
	{
		// SetupReferences must come first, since SetupHandlers and SetupLabels use the buttons and
		// labels it finds.
		SetupReferences();
		SetupHandlers();
		SetupLabels();
	}

	#endregion

	#region Initialization

	public void Initialize(string _title, string _context, IAction _fbButtonAction)
	{
		m_title = _title;
		m_context = _context;
		m_resultsTitleLbl = UnityEngine.GameObject.Find("results-title_lbl").GetComponent<UILabel>();
		m_resultsTitleLbl.text = m_title;
		m_fbButtonAction = _fbButtonAction;

		SetupAdPlayer();
		SetBuyDuplicatorAction();
	}

	private void SetupAdPlayer()
	{
		m_rewardID = "VideoTokenReward";
		m_adPlayer = new ZENLALIA.RewardedAdPlayer(
			1,
			"TokenReward",
			m_rewardID,
			2
		);

		// Registering this object is what makes the player's completion and failure events arrive
		// in notify.
		m_adPlayer.AddListener(this);
	}

	private void SetupReferences()
	{
		m_btnFb = UnityEngine.GameObject.Find("btn-fb").GetComponent<UIButton>();
		m_fbShareLbl = m_btnFb.transform.FindChild("fb-lbl").GetComponent<UILabel>();
		m_btnDuplicator = UnityEngine.GameObject.Find("btn-duplicator").GetComponent<UIButton>();
		m_btnVideo = UnityEngine.GameObject.Find("btn-video").GetComponent<UIButton>();
		m_videoLbl = m_btnVideo.transform.FindChild("video_lbl").GetComponent<UILabel>();
	}

	private void SetupHandlers()
	{
		// Handlers are bound by method name, so renaming OnFbButtonTouchOff,
		// OnDuplicatorButtonTouchOff or OnVideoButtonTouchOff breaks the binding without a compile
		// error.
		m_btnFb.onTouchOff.Add(new EventDelegate(this, "OnFbButtonTouchOff"));
		m_btnDuplicator.onTouchOff.Add(new EventDelegate(this, "OnDuplicatorButtonTouchOff"));
		m_btnVideo.onTouchOff.Add(new EventDelegate(this, "OnVideoButtonTouchOff"));
	}

	private void SetupLabels()
	{
		var resource = ZENLALIA.ZENLALIALumHelper.Instance.GetFriendlyResource("VideoTokenReward");
		// The reward shows as a plus sign and a token count; a resource worth 5 tokens gives "+5".
		m_videoLbl.text = string.Format("+{0}", resource.VirtualWorth.GetResourceCount("tokens"));

		var fbResource = ZENLALIA.ZENLALIALumHelper.Instance.GetFriendlyResource("FacebookShare");
		m_fbShareLbl.text = string.Format("+{0}", fbResource.VirtualWorth.GetResourceCount("tokens"));
	}

	private void SetBuyDuplicatorAction()
	{
		// The guided flow service is looked up inside the lambda, so it is resolved each time the
		// button fires, not when Initialize runs.
		m_duplicatorButtonAction = new DelegateAction(() => 
			{
				var storeType = ShopPanel.Type.Tokens;
				var source = "ResultsBtn_Duplicator";

				var actions = new ZENLALIA.Flow.ShopPanelActions()
				{
					OnReady = ServicesByType.GetService<ZENLALIA.Flow.IGuidedGameFlow>().OnReadyForDuplicatorBtnPressedInShop(),
				};

				ShopPanelManager.Open(storeType, null, source, actions);
			}
		);
	}

	#endregion

	#region Global Events

	private void OnFbButtonTouchOff()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		ZENLALIA.ZENLALIAAnalytics.instance.ResultsShareOnFacebook(m_context);
		// Reset after Execute lets the same action run again on the next tap, and the button is
		// then forced back to its normal visual state.
		m_fbButtonAction.Execute();
		m_fbButtonAction.Reset();
		m_btnFb.SetState(UIButtonColor.State.Normal, true);
	}

	private void OnDuplicatorButtonTouchOff()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		// The analytics event and the shop opening happen only after the sequence's 0.1 delay step
		// has run.
		var sequence = new SequencialCompositeAction(
			ZENLALIA.Flow.ActionFactory.CreateDelay(0.1),
			new DelegateAction(() =>
				{
					ZENLALIA.ZENLALIAAnalytics.instance.ResultsShowDuplicator(m_context);
					m_duplicatorButtonAction.Execute();
					m_duplicatorButtonAction.Reset();
				}
			)
		);

		sequence.Execute();
	}

	private void OnVideoButtonTouchOff()
	{
		SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);
		ZENLALIA.ZENLALIAAnalytics.instance.ResultsGetTokenReward(m_context);
		// Loading gears are hidden first and WatchAds runs after that, both inside the action
		// CreateConnectionBasedAction builds, with null for its other two arguments.
		ZENLALIA.Flow.ActionFactory.CreateConnectionBasedAction(
			new SequencialCompositeAction(
				ZENLALIA.Flow.ActionFactory.CreateHideLoadingGears(),
				new DelegateAction(WatchAds)
			)
			, null, null
		).Execute();
	}

	#endregion

	#region Watch Ads

	private void WatchAds()
	{
		var canPlay = m_adPlayer.HasEnoughAds;

		// Without enough ads a notification opens at depth 200 and the shortfall is reported with
		// the player's settings; otherwise playback starts and its outcome arrives later in
		// notify.
		if (!canPlay)
		{
			HandleNotEnoughAds();
		}
		else
		{
			m_adPlayer.StartShowing();
		}
	}

	private void HandleNotEnoughAds()
	{
		var panel = GenericPanel.CreateNotificationPanel(
			TextManager.Translate("msgVideoAdsNotEnough"),
			TextManager.Translate("btnOK"),
			null,
			null)
		;
		panel.SetDepth(200);

		ZENLALIA.ZENLALIAAnalytics.instance.NotEnoughAdsForReward(m_adPlayer.TotalAds, m_adPlayer.PlacementID, m_adPlayer.RewardID, m_adPlayer.MaxRetryCycles);
	}

	#endregion Watch Ads

	#region Refreshing

	/// <summary>
	/// Relies on Initialize having run, since the title label is only looked up there.
	/// </summary>
	public void Refresh()
	{
		RefreshTitleLabel();
	}

	private void RefreshTitleLabel()
	{
		m_resultsTitleLbl.text = m_title;
	}

	/// <summary>
	/// Gets the watch another ad.
	/// </summary>
	/// <returns>The watch another ad.</returns>
	/// <param name="_rewardID">Reward I.</param>
	private IAction GetWatchAnotherAd(string _rewardID)
	{
		// The retry action calls WatchAds again, so taking another ad goes back through the same
		// enough-ads check.
		return ZENLALIA.Flow.ActionFactory.CreateWatchAnotherRewardedAd(_rewardID, new DelegateAction(WatchAds));
	}

	/// <summary>
	/// Gets the ad failed.
	/// </summary>
	/// <returns>The ad failed.</returns>
	private IAction GetAdFailed()
	{
		return new ZENLALIA.Flow.ShowNotificationPanel(
			TextManager.Translate("msgVideoAdWatchedFailure"),
			TextManager.Translate("btnOK")
		);
	}

	#endregion Refreshing

	/// <summary>
	/// Handle the result touchable area zone
	/// </summary>
	public void SetButtonsActive(bool _active)
	{
		m_btnFb.enabled = _active;
		m_btnDuplicator.enabled = _active;
		m_btnVideo.enabled = _active;
	}

	#region Events

	/// <summary>
	/// Accepts the event.
	/// </summary>
	/// <param name="_event">Event.</param>
	public void notify(ValleRia.Events.Event _event)
	{
		// Events are told apart by their type string, and any other type is ignored.
		if (_event.type == "RewardedAdsShownCompletely") // Ad video play
		{
			var completeInstance = _event as ZENLALIA.RewardedAdsShownCompletely;
			GetWatchAnotherAd(completeInstance.RewardID).Execute();
		}
		else if (_event.type == "RewardedAdsFailedToComplete") // Ad video play has failed
		{
			GetAdFailed().Execute();
		}
	}
	#endregion Events
}
