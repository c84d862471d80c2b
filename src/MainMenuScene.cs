/*
 * Runs the main menu scene. It finds NGUI widgets by child path, animates the top and back panels
 * and the sliding options submenu, and keeps the sign-in label, profile picture and frame,
 * upgrades badge and energy engravings up to date. Start builds references, handlers, the store
 * client and a queue of startup checks. OnSceneReady runs that queue: each step either finishes at
 * once or returns Ongoing, and the panel it opens later resumes the queue through
 * NextActionInQueue. notify routes transactions, account and panel events to the refresh and flow
 * methods, while isTouchEnabled gates most handlers and is cleared and restored by several flows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValleRia;
using ValleRia.Core;
using ValleRia.Application;
using ValleRia.Tick;
using ValleRia.Collections;
using ValleRia.PersistentStorage;
using ZENLALIA;
using ZENLALIA.Store;
using UnityEngine;
using ZENLALIA.Flow;
using ValleRia.Logging;
using ZENLALIA.PromoCampaigns;
using ValleRia.Events;
using Brimenex.Core;
using ValleRia.Actions;
using Brimenex.Events;
using ZENLALIA.Scenes;
using ValleRia.PromoCampaigns;
using ValleRia.Sharing;
using ValleRia.Offers;
using Brimenex.Transactions;
using ValleRia.Social;
using ValleRia.Unity.Games.Gamification;
using ValleRia.ExpiringAccess;
using Brimenex.Authentication;
using Brimenex.Content.Core;
using Event = ValleRia.Events.Event;
using Logger = ValleRia.Logging.Logger;


public class MainMenuScene : GraphicLayer
{
	private const string TIER_CUSTOM_WORKOUT = "CustomWorkout";
	private const string kBtnSignIn = "btnSignIn";
	private const string kBtnLogout = "btnLogout";
	private const string kMainMenuFirstTime = "main_menu_first_time";

	private const string SND_PETBOT_MONKEY = "petbot_MistakeRegularSave_sound";
	private const string SND_MENU_PANEL_UP = "SND_MENU_PANEL_UP";
	private const string SND_PETBOT_PARROT = "SND_PETBOT_PARROT";
	
	private const string PROFILE_FRAME = "profile-ring";
	private const string PROFILE_FRAME_VIP = "profile-ring_vip";
	/// <summary>
	/// Frame sizes for the normal and VIP profile rings. UpdateProfileFrame casts them to int, so
	/// the normal frame becomes 96x100 and the VIP frame 100x108.
	/// </summary>
	private readonly Vector2 m_profileDimensions = new Vector2(96f, 100f);
	private readonly Vector2 m_profileVipDimensions = new Vector2(100f, 108f);

	private Transform m_panelBackTransform;
	private UISprite m_panelTop;
	private UISprite m_panelBottom;
	private UIGrid m_buttonsGrid;
	private UIButton m_playButton;
	private UIButton m_upgradesButton;
	private UIButton m_signInButton;
	private UILabel m_signInButtonLabel;
	private MainMenuPlayPanel m_playPanel;
	private UITexture m_profileTexture;
	private UISprite m_profileFrame;
	private UIButton m_profileButton;
	private UISprite m_engraving_EnergyGenerator;
	private UISprite m_engraving_MonthlyPass;
	private UISprite m_engraving_FreePass;
	private UISprite m_engraving_FreeEnergy;

	private Material m_profileMaterial;
	/// <summary>
	/// While true, OnRenderClip moves the profile clip centre to follow panel-top. It is set when a
	/// slide starts and cleared when that slide's completion callback runs.
	/// </summary>
	private bool m_update;
	/// <summary>
	/// One-shot flag set when a slide ends, so that the next OnRenderClip reads the final shader
	/// centre back into m_initialCenter.
	/// </summary>
	private bool m_justFinishedUpdating;

	/// <summary>
	/// Static, so it keeps its value when the scene is reloaded. ExecuteStartupAction plays the
	/// intro sequence only while it is still true, which happens once per app session.
	/// </summary>
	private static bool s_firstTimeInSession = true;
	private static bool appJustStarted = true;

	/// <summary>
	/// Static time of the last daily reward rule run. CheckDailyReward uses it to skip a repeat
	/// within 10 minutes, even if the scene is recreated.
	/// </summary>
	private static DateTime m_lastDailyBoostExecution = DateTime.MinValue;

	public UISprite background;
	public UIButton btn1;
	public UIButton btn2;
	public UIButton btn3;
	public UIButton btnBeta;
	public UIButton btnDev;
	public GameObject optionsPanel;	// it's really more of a button than a panel, but it works
	public AudioClip SND_ID_SPROCKET_FACE_TAP;

	public DailyAwardsPanel dailyAwardsPrefab;
	public UISprite subMenuContractButton;
	public UISprite subMenuExpandButton;
	public UISprite subMenuButtonShadow;
	public UISprite subMenuBarrier;
	public UISprite upgradesBadgeIcon;
	public UILabel upgradesBadgeLabel;

	private MainMenuScene.SubmenuHelper m_submenuHelper;
	private CreateSessionPanel m_customWorkout;
	private StoreClient m_storeClient;

	/// <summary>
	/// Panel-top position captured when a slide starts. OnRenderClip subtracts it from the current
	/// position to get how far the panel has moved.
	/// </summary>
	private Vector3 m_initialPosition;
	/// <summary>
	/// Shader _Center of the profile clip when panel-top sits at m_initialPosition. OnRenderClip
	/// adds the panel's movement to it.
	/// </summary>
	private Vector3 m_initialCenter;

	/// <summary>
	/// Open and closed positions of the options panel. subMenuOrigPos is set once in
	/// SetupOptionsMenu; subMenuDestPos is recomputed by RefreshOptionsSubmenu from how many
	/// controls are visible.
	/// </summary>
	private Vector3 subMenuDestPos;
	private Vector3 subMenuOrigPos;

	/// <summary>
	/// Ordered queue of startup checks built in SetupActionQueue and started in OnSceneReady. Steps
	/// that open a panel resume it via NextActionInQueue.
	/// </summary>
	private SemiManualSequenceAction m_stepActions;
	/// <summary>
	/// Repeating 2-second timer, created only on Android. OnDestroy removes it so it stops firing
	/// after the scene is gone.
	/// </summary>
	private TickReceiver m_gamingNetworkStateChecker;

    protected override void AwakeCustom()
    {
        HolidayMgr.Instance.UpdateMainMenuScene(background);
    }

    /// <summary>
    /// Order matters here. SetupReferences must run before every later setup step, because those
    /// steps read the widgets it finds. The action queue is only built here; OnSceneReady executes
    /// it. Touch is enabled only after all widgets and handlers exist.
    /// </summary>
    private void Start()
	{
        RegisterButtonHandlers();
        OnSceneStarted();

        // Initialize singleton instances early in the game
        ACBFBLumHelper.Instance.Initialize();
		
		SetupReferences();
		FixPanelTopHeight();
		SetupButtonHandlers();
		SetupPlayPanel();
		UpdateProfileFrame();
        UpdateEnergySourceEngravings();
		SetupStore();
		SetupOptionsMenu();

		// To prevent user to interact before everything is ready (e.g modals or new version)
		isTouchEnabled = true;
		
		// Lum
		LuminusDispatchProxy.Instance.AddListener(this);
		ZENLALIAFacebookHelper.Instance.AddListener(this);
		ACBFBLumHelper.Instance.AddListener(this);
		ZENLALIAGoogleAccountHelper.Instance.AddListener(this);

		ServicesByType.GetService<IBroadcastingExpiringAccessProvider>().AddListener(this);

		GenericPanelMgr.AddListener(this);
		SetupActionQueue();
		UpdateAccountRelated();
		
		// Polls the gaming network login state on Android while the submenu shows its expand
		// button. That way subMenuDestPos and the visible controls match the current login before
		// the next expand.
		if(SW.PlatformIsAndroid) {
			m_gamingNetworkStateChecker = TickHelper.SetInterval(TimeSpan.FromSeconds(2), dt => {
				if(subMenuExpandButton.gameObject.activeSelf) {
					RefreshOptionsSubmenu();
				}
			});
		}
	}

	/// <summary>
	/// Removes each listener that Start registered, so that the singletons stop calling notify on a
	/// destroyed scene. It also stops the Android poll timer and releases the store client.
	/// </summary>
	private void OnDestroy()
	{
		LuminusDispatchProxy.Instance.RemoveListener(this);
		ZENLALIAFacebookHelper.Instance.RemoveListener(this);
		ACBFBLumHelper.Instance.RemoveListener(this);

        ZENLALIAGoogleAccountHelper.Instance.RemoveListener(this);

        ServicesByType.GetService<IBroadcastingExpiringAccessProvider>().RemoveListener(this);

		GenericPanelMgr.RemoveListener(this);

		TickHelper.RemoveReceiver(m_gamingNetworkStateChecker);

		DestroyStore();
		base.OnDestroy();
	}

	/// <summary>
	/// Resolves every widget by a fixed child path under this transform. A renamed or moved child
	/// makes FindChild return null, and the following GetComponent call then fails during Start.
	/// </summary>
	private void SetupReferences()
	{		
		m_panelTop = transform.FindChild("panel-top").GetComponent<UISprite>();

		// clip
		Transform panel = transform.FindChild("Panel");
		Transform back_clip = panel.FindChild("panel_back_clip");
		m_panelBackTransform = back_clip.transform.FindChild("panel_back");

		m_panelBottom = m_panelBackTransform.FindChild("panel-bottom").GetComponent<UISprite>();

		m_engraving_EnergyGenerator = m_panelTop.transform.FindChild("engraving_EnergyGenerator").GetComponent<UISprite>();
		m_engraving_MonthlyPass = m_panelTop.transform.FindChild("engraving_MonthlyPass").GetComponent<UISprite>();
		m_engraving_FreePass = m_panelTop.transform.FindChild("engraving_FreePass").GetComponent<UISprite>();
		m_engraving_FreeEnergy = m_panelTop.transform.FindChild("engraving_FreeEnergy").GetComponent<UISprite>();

		m_buttonsGrid = m_panelBackTransform.FindChild("buttons-grid").GetComponent<UIGrid>();
		m_playButton = m_buttonsGrid.transform.FindChild("btn-play").GetComponent<UIButton>();
		m_upgradesButton = m_buttonsGrid.transform.FindChild("btn-upgr").GetComponent<UIButton>();
		m_signInButton = m_buttonsGrid.transform.FindChild("btn-signin").GetComponent<UIButton>();

		m_signInButtonLabel = m_signInButton.transform.FindChild("Label").GetComponent<UILabel>();
		m_playPanel = transform.FindChild("panel_front").GetComponent<MainMenuPlayPanel>();

		m_profileTexture = m_panelTop.transform.FindChild("profile").GetComponent<UITexture>(); // using panel-top for profile is hack for flickering issue
		m_profileFrame = m_panelTop.transform.FindChild("profile-frame").GetComponent<UISprite>();
		m_profileButton = m_profileTexture.GetComponent<UIButton>();

		// Hooks the profile texture's render callback so OnRenderClip can adjust the clip shader
		// each frame. The starting _Center is read from the material as the base for later
		// offsets.
		m_profileTexture.onRender = OnRenderClip;
		m_profileMaterial = m_profileTexture.material;

		m_initialCenter = (Vector3)m_profileMaterial.GetVector("_Center");
	}

	/// <summary>
	/// Sets panel-top to 280 units high, or 560 in the HD build, which doubles the value.
	/// </summary>
	private void FixPanelTopHeight()
	{
		int topPanelHeight = 280;
		if (ResolutionHelper.IsHdVersion())
		{
			m_panelTop.height = topPanelHeight * 2;
		}
		else
		{
			m_panelTop.height = topPanelHeight;
		}
	}

	/// <summary>
	/// Binds the buttons by method name with NGUI EventDelegate, so renaming any of these handlers
	/// silently breaks its button. onTouchOff means the handler fires on release rather than on
	/// press.
	/// </summary>
	private void SetupButtonHandlers()
	{
		EventDelegate eventDelegate;

		eventDelegate = new EventDelegate(this, "OnPlayButtonTouched");
		m_playButton.onTouchOff.Add(eventDelegate);

		eventDelegate = new EventDelegate(this, "OnUpgradesButtonTouched");
		m_upgradesButton.onTouchOff.Add(eventDelegate);

		eventDelegate = new EventDelegate(this, "OnSignInButtonTouched");
		m_signInButton.onTouchOff.Add(eventDelegate);

		eventDelegate = new EventDelegate(this, "OnProfileButtonTouched");
		m_profileButton.onTouchOff.Add(eventDelegate);
	}

	private void SetupPlayPanel()
	{
		m_playPanel.Setup(this);
	}

	/// <summary>
	/// Toggles only the 2D colliders of the play, upgrades and sign-in buttons, which blocks
	/// touches without changing how the buttons look. The profile button is not included.
	/// </summary>
	public void EnableButtons()
	{
		m_playButton.GetComponent<Collider2D>().enabled = true;
		m_upgradesButton.GetComponent<Collider2D>().enabled = true;
		m_signInButton.GetComponent<Collider2D>().enabled = true;
	}

	public void DisableButtons()
	{
		m_playButton.GetComponent<Collider2D>().enabled = false;
		m_upgradesButton.GetComponent<Collider2D>().enabled = false;
		m_signInButton.GetComponent<Collider2D>().enabled = false;
	}

	/// <summary>
	/// Moves the back panel and panel-top up by 79 units and widens panel-bottom by 79 over _time,
	/// with buttons disabled meanwhile. m_update makes the profile clip follow panel-top.
	/// OnBackPanelSlidedIn runs once _time has passed. SlideOutBackPanel applies the same 79 units
	/// in the opposite direction.
	/// </summary>
	public void SlideInBackPanel(float _time, Interpolation.type _easing)
	{
		DisableButtons();

		m_initialPosition = m_panelTop.transform.localPosition;

		// hide back panel
		Vector3 pos = m_panelBackTransform.localPosition;
		pos.y += 79;

        Vector3 topPos = m_panelTop.transform.localPosition;
        topPos.y += 79;

		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, pos), _easing), m_panelBackTransform.gameObject);
		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, topPos), _easing), m_panelTop.gameObject);
		m_update = true;

		m_panelBottom.width += 79;

		Anims.PerformAfterDelay(new Anims.Callback(OnBackPanelSlidedIn), this.gameObject, _time);
	}

	/// <summary>
	/// Shifts the clip centre by panel-top's movement since the slide began. Example: with
	/// m_initialPosition.y = 0 and m_initialCenter = (10, 20, 0), panel-top at y = 79 gives a
	/// centre of (10, 99, 0). After the slide ends, one extra call stores the final centre so the
	/// next slide starts from it.
	/// </summary>
	private void OnRenderClip(Material mat)
	{
		if (m_update)
		{
			Vector3 currPos = m_panelTop.transform.localPosition;
			Vector3 delta = currPos - m_initialPosition;
			Vector3 currCenter = m_initialCenter + delta;
			mat.SetVector("_Center", new Vector4(currCenter.x, currCenter.y, currCenter.z, 1.0f));
		}
		else if (m_justFinishedUpdating)
		{
			m_justFinishedUpdating = false;
			m_initialCenter = (Vector3)mat.GetVector("_Center");
		}
	}

	public void SlideOutBackPanel(float _time, Interpolation.type _easing)
	{
		DisableButtons();

		m_initialPosition = m_panelTop.transform.localPosition;

		// show back panel
		Vector3 pos = m_panelBackTransform.localPosition;
		pos.y -= 79;

        Vector3 topPos = m_panelTop.transform.localPosition;
        topPos.y -= 79;

		Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, pos), _easing), m_panelBackTransform.gameObject);
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(_time, topPos), _easing), m_panelTop.gameObject);
        m_update = true;

		m_panelBottom.width -= 79;

		Anims.PerformAfterDelay(new Anims.Callback(OnBackPanelSlidedOut), this.gameObject, _time);
	}

	/// <summary>
	/// After sliding in, only the play button's collider is re-enabled, through
	/// EnableButtonsAfterAnim. The upgrades and sign-in colliders stay off until EnableButtons
	/// runs, for example after SlideOutBackPanel.
	/// </summary>
	private void OnBackPanelSlidedIn()
	{
		EnableButtonsAfterAnim();

		GuidedFlow.OnMainMenuSubmenuAnimsComplete(m_playPanel).Execute();
	}

	private void EnableButtonsAfterAnim()
	{
		m_playButton.GetComponent<Collider2D>().enabled = true;

		m_update = false;
		m_justFinishedUpdating = true;
		isTouchEnabled = true;
	}

	private void OnBackPanelSlidedOut()
	{
		EnableButtons();
		m_update = false;
		m_justFinishedUpdating = true;
		isTouchEnabled = true;
	}

	#region Button Callbacks
	/// <summary>
	/// If the FreePass feature is unlocked, a notice is shown instead of the energy panel.
	/// Otherwise the energy panel opens with "MainMenuEnergyAreaBtn" as its source.
	/// </summary>
	public void OnEnergyAreaTouched()
	{
        if (isTouchEnabled)
        {
            if (ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass"))
            {
                ActionFactory.CreateShowNotificationPanel(TextManager.Translate("msg_eternal_heart_owned_nothing_more_needed"), TextManager.Translate("btnGreat")).Execute();			
            }
            else
            {
                ActionFactory.CreateShowEnergyPanel("MainMenuEnergyAreaBtn").Execute();
            }           
        }
    }

	/// <summary>
	/// Clears isTouchEnabled before handing over to the play panel, so a second tap during its
	/// transition is ignored. Nothing in this method sets it back.
	/// </summary>
	public void OnPlayButtonTouched()
	{
		if (isTouchEnabled)
		{
			isTouchEnabled = false;
			m_playPanel.OnPlayButtonTouched();
		}
	}

	/// <summary>
	/// The guided flow may return an action that overrides this button. If so, that action runs
	/// instead of opening the upgrades shop, and no upgrades analytics event is sent.
	/// </summary>
	public void OnUpgradesButtonTouched()
	{
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);

            var dangerousButtonAction = GuidedFlow.OnDangerousButtonPressed(DangerousFTUEButton.MainMenuShop);

            if (dangerousButtonAction == null)
            {
                ZENLALIAAnalytics.instance.MainMenuOpenUpgrades();
                ShopPanelManager.Open(ShopPanel.Type.Upgrades);
            }
            else
            {
                dangerousButtonAction.Execute();
            }
        }
	}

	/// <summary>
	/// When connected, signs out and refreshes the UI through OnFbLogout. Otherwise it opens the
	/// sign-in panel: its first action handles a successful login using the result picked by
	/// GetAccountLoginButtonResultAction, and its second action passes DoNothing, which still
	/// refreshes the account UI.
	/// </summary>
	public void OnSignInButtonTouched()
	{
        if (isTouchEnabled)
		{
			SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);

			if (ZENLALIASocialUtils.IsConnected)
			{
				ZENLALIASocialUtils.SignOut(ZENLALIASocialUtils.GetSocialConnectionStatus(), OnFbLogout);
			}
			else
			{
                ActionFactory.CreateShowSignInPanel("MainMenu", new DelegateAction(() =>
                {
                    HandleAccountLoginResult(GetAccountLoginButtonResultAction());
                }), new DelegateAction(() =>
                {
                    HandleAccountLoginResult(AccountLoginResultAction.DoNothing);
                })).Execute();
			}
		}
	}

	/// <summary>
	/// Touch stays disabled until notify receives a ProfilePanelEvent of type Hidden. If the guided
	/// flow overrides the button, touch is left enabled.
	/// </summary>
	public void OnProfileButtonTouched()
	{
		if (isTouchEnabled)
		{
			SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK);

			var dangerousButtonAction = GuidedFlow.OnDangerousButtonPressed(DangerousFTUEButton.MainMenuProfile);

			if (dangerousButtonAction == null)
			{
				isTouchEnabled = false;
				ActionFactory.CreateShowProfilePanel().Execute();
			}
			else
			{
				dangerousButtonAction.Execute();
			}
		}
	}
	#endregion

	#region Account Related

	/// <summary>
	/// Chooses the logout key when connected and the sign-in key otherwise, then upper-cases the
	/// translation with invariant culture.
	/// </summary>
	private void UpdateSignInButtonLabel(bool _connected)
	{		
		string key = _connected ? kBtnLogout : kBtnSignIn;
		var text = TextManager.Translate(key).ToUpperInvariant();
		m_signInButtonLabel.text = text;
	}

    /// <summary>
    /// Refreshes the account UI first, then continues only when the social connection is up. The
    /// last MainMenuData argument shows the bubble only if the result is neither daily-boost
    /// variant and the prompt_try_dailyboost_first flag is set. The follow-up intro sequence and
    /// OnFBLoginSuccess run concurrently.
    /// </summary>
    private void HandleAccountLoginResult(AccountLoginResultAction _action)
    {
        Logger.Info("HandleAccountLoginResult _action=" + _action);
        UpdateAccountRelated();

        if (ZENLALIASocialUtils.IsConnected)
        {
            var currentUser = ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed;
            var name = currentUser != null ? currentUser.FirstName : null;

            var dailyBoostSprocketDialogAction = new ZENLALIA.Flow.MainMenuActionFactory(new ZENLALIA.Flow.DailyBoost.MainMenuData(
                "logo-container",
                1.0f,
                Interpolation.type.QuadOut,
                name,
                new DelegateAction(OnInitialSequenceBegin),
                new DelegateAction(OnSprocketFinishedTalking),
                _action != ZENLALIA.AccountLoginResultAction.AskToStartDailyBoost
	                && _action != ZENLALIA.AccountLoginResultAction.StartDailyBoostImmediately
	                && ShouldShowSprocketBubble()
            ));

            var action = new ConcurrentCompositeAction(
                dailyBoostSprocketDialogAction.CreateSubsequentSequenceAction(),
                new DelegateAction<AccountLoginResultAction>(OnFBLoginSuccess, _action));
            
			action.Execute();
        }
        else
        {
            Logger.Info("ZENLALIASocialUtils.IsConnected: false");
        }
    }

	/// <summary>
	/// Players without the show_fb_reward_first_time flag see the account benefits first. Players
	/// who have it are asked to start the daily boost.
	/// </summary>
	private AccountLoginResultAction GetAccountLoginButtonResultAction()
	{
		var perUserFlagMgr = ServicesByType.GetService<IPerUserFlagMgr>();
		
		if (!perUserFlagMgr.GetFlag("show_fb_reward_first_time"))
		{
			return AccountLoginResultAction.ShowAccountBenefits;
		}
		else
		{
			return AccountLoginResultAction.AskToStartDailyBoost;
		}
	}
	/// <summary>
	/// Returns the per-user prompt_try_dailyboost_first flag unchanged.
	/// </summary>
	private bool ShouldShowSprocketBubble()
	{
		var flagName = "prompt_try_dailyboost_first";
		
		var perUserFlagMgr = ServicesByType.GetService<IPerUserFlagMgr>();
		
		if (!perUserFlagMgr.GetFlag(flagName))
		{
			return false;
		}

		return true;
	}

    private void OnFbLogout()
    {
        UpdateAccountRelated();
    }

    /// <summary>
    /// Resets the clip centre to m_initialCenter before reloading the picture, so the new image is
    /// not drawn at an offset left over from a slide. Lock states are refreshed as well, because
    /// the play panel's locks can depend on account state.
    /// </summary>
    private void UpdateAccountRelated()
    {
        // update profile pic
        m_profileMaterial.SetVector("_Center", new Vector4(m_initialCenter.x, m_initialCenter.y, m_initialCenter.z, 1.0f));

        ProfilePicUtils.SetProfilePicture(m_profileTexture.gameObject, ProfilePicSize.Normal);

        // login / logout
        UpdateSignInButtonLabel(ZENLALIASocialUtils.IsConnected);

        m_playPanel.UpdateLocks();
    }

    #endregion
           
	/// <summary>
	/// Asks for confirmation and quits only if the player accepts. While touch is disabled the back
	/// key does nothing.
	/// </summary>
	public override void OnKeyBack()
	{
        if (isTouchEnabled)
		{
			ActionFactory.CreateShowConfirmationPanel(
					TextManager.Translate("msgConfirmQuitApp"),
					TextManager.Translate("btnYes"),
					TextManager.Translate("btnNo"),
					"QuitApp",
					(n) =>
				    {
						if (n.accepted)
						{
							Logger.Info("Quitting the game...");
							Application.Quit();
						}
					}).Execute();
		}
	}

	/// <summary>
	/// Toggles the options submenu: if it is closed (expand button visible) it opens, and if it is
	/// open it closes.
	/// </summary>
	public override void OnKeyMenu()
	{
		if(isTouchEnabled) {
			if(subMenuExpandButton.gameObject.activeSelf) {
				SubmenuExpandTapped(null);
			}
			else if(subMenuContractButton.gameObject.activeSelf) {
				SubmenuContractTapped(null);
			}
		}
	}

	public void OnSubMenuButtonHoverIn()
	{
		subMenuExpandButton.transform.localScale = Vector3.one * 0.95f;
		subMenuContractButton.transform.localScale = Vector3.one * 0.95f;
	}
	
	public void OnSubMenuButtonHoverOut()
	{
		subMenuExpandButton.transform.localScale = Vector3.one;
		subMenuContractButton.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Shows the loading gears and a 0.7 background before switching scenes, so the wait during the
	/// load is covered.
	/// </summary>
	public void OnKeySettings()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		ShowLoadingGears();
		ShowLoadingBG(0.7f);

		ZENLALIAAnalytics.instance.Settings();

		Scenes.Instance.GoToScene("SettingsScene");
	}

	/// <summary>
	/// Wraps the share in a connection-based action. The loading gears are hidden before ShareGame
	/// runs.
	/// </summary>
	public void OnKeyShareGame()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

		ActionFactory
			.CreateConnectionBasedAction(
				new SequencialCompositeAction(
					ActionFactory.CreateHideLoadingGears(),
					new DelegateAction(ShareGame)
				)
			)
			.Execute();
	}

	/// <summary>
	/// Uses the email sharer. If the factory returns none, nothing is shared and no analytics event
	/// or TellAFriend resource is recorded.
	/// </summary>
	private void ShareGame()
	{
		ISharer tellAFriendSharer = SW.SharerFactory.GetSharer("email");
		if (tellAFriendSharer != null)
		{
			tellAFriendSharer.Share(AppCommon.instance.GetTellAFriendMessage());

			ZENLALIAAnalytics.instance.TellAFriend();
			ZENLALIALumHelper.Instance.CollectResource("TellAFriend");
		}
	}
	
	public void OnKeyLoginGamingServices()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

		// The login success callback closes the submenu through OnKeyMenu, waits for the panel and
		// fade durations, then refreshes the controls and reopens the submenu so the new login
		// state shows.
		ZENLALIASocialUtils.LoginToGameNetwork(DefaultPlatformFactory.GetDefaultServiceID(), () => {
			OnKeyMenu();
			
			var mainMenuSlidingPanelPanelAnimDuration = Vars.i.GetFloat("main_menu_sliding_panel_panel_anim_duration");
			var mainMenuSlidingPanelButtonFadeDuration = Vars.i.GetFloat("main_menu_sliding_panel_button_fade_duration");
			
			// We need to wait until the submenu closes before volunterring to read the newly established status, otherwise
			// on SettingsScene, for some unknown reason backbutton press (controller...) will crash the app
			new SequencialCompositeAction(
				new Delay(TimeSpan.FromSeconds(mainMenuSlidingPanelPanelAnimDuration + mainMenuSlidingPanelButtonFadeDuration)),
				new DelegateAction(() => RefreshOptionsSubmenu()),
				new DelegateAction<GameObject>(SubmenuExpandTapped, null)
			).Execute();
		}, null);
	}

	public void OnKeyOpenLeaderboards()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

		// The first delegate is the connected path; the second only hides the gears and logs
		// NoConnectionForAction. If the player is not yet authenticated, leaderboards open only
		// after a successful gaming network login, and the submenu closes afterwards.
		ActionFactory
			.CreateConnectionBasedAction(
				new DelegateAction(() =>
					{
						ActionFactory.CreateHideLoadingGears().Execute();
						var gameId = DefaultPlatformFactory.GetDefaultServiceID();
						
						ZENLALIAAnalytics.instance.ShowLeaderboards(gameId);

						bool isAuthenticated = SW.GameServices.GetManagerByID(gameId).IsAuthenticated();
						if (!isAuthenticated)
						{
							ZENLALIASocialUtils.LoginToGameNetwork(gameId, () =>
							{
								SW.GameServices.Leaderboards.PresentRootOnScreen();	
								SubmenuContractTapped(null);
							}, null);
						}
						else
						{
							SW.GameServices.Leaderboards.PresentRootOnScreen();
							SubmenuContractTapped(null);
						}
					}
				),
				new DelegateAction(() =>
					{
						ActionFactory.CreateHideLoadingGears().Execute();
						ZENLALIAAnalytics.instance.NoConnectionForAction("Leaderboards");
					}
				)
			)
			.Execute();
	}

	public void OnKeyOpenAchievements()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);

		// Same flow as OnKeyOpenLeaderboards, but it presents achievements and logs "Achievements"
		// when there is no connection.
		ActionFactory
			.CreateConnectionBasedAction(
				new DelegateAction(() =>
				{
					ActionFactory.CreateHideLoadingGears().Execute();
					var gameId = DefaultPlatformFactory.GetDefaultServiceID();
					
					ZENLALIAAnalytics.instance.ShowAchievements();
					
					bool isAuthenticated = SW.GameServices.GetManagerByID(gameId).IsAuthenticated();
					
					if (!isAuthenticated)
					{
						ZENLALIASocialUtils.LoginToGameNetwork(gameId, () => 
					    {
						    SW.GameServices.Achievements.PresentAchievementsOnScreen();
						    SubmenuContractTapped(null);
					    }, null);
					}
					else
					{
						SW.GameServices.Achievements.PresentAchievementsOnScreen();
						SubmenuContractTapped(null);	
					}
				}),
				new DelegateAction(() =>
					{
						ActionFactory.CreateHideLoadingGears().Execute();
						ZENLALIAAnalytics.instance.NoConnectionForAction("Achievements");
					}
				)
			)
			.Execute();
	}
	
	/// <summary>
	/// Places the options panel at the bottom-left corner, assuming the origin is the screen
	/// centre. Example: current width 1280, reference width 1024 and height 768 give (-512, -384).
	/// Using the smaller of the two widths keeps the panel inside the reference layout on wider
	/// screens.
	/// </summary>
	private void SetupOptionsMenu()
	{
		UITable opts_tbl = optionsPanel.transform.Find("BG/buttons_tbl").GetComponent<UITable>();
		m_submenuHelper = new SubmenuHelper(opts_tbl);

		subMenuOrigPos = optionsPanel.transform.localPosition;
		subMenuOrigPos.x = -Math.Min(ResolutionHelper.currentScreenWidth, ResolutionHelper.screenWidth)/2f;
		subMenuOrigPos.y = -ResolutionHelper.currentScreenHeight/2f;
		optionsPanel.transform.localPosition = subMenuOrigPos;

		RefreshOptionsSubmenu();
	}

	private void RefreshOptionsSubmenu()
	{
		// activeCount leaves out the slide button, so each other visible control raises the open
		// position by 76 units. Example: on Android before login, Settings and GamingNetworkLogin
		// give 2, so the panel opens 152 units above subMenuOrigPos.
		var activeCount = m_submenuHelper.RefreshControls();

		// 1 item is "contract button"
		subMenuDestPos = subMenuOrigPos + Vector3.up * 76 * activeCount;
	}

	#region FirstTime Logic

	/// <summary>
	/// Steps run in the order added. Each PredicateAction either returns Finished so the queue
	/// moves on, or Ongoing after opening something that later calls NextActionInQueue.
	/// </summary>
	private void SetupActionQueue()
	{
		m_stepActions = new SemiManualSequenceAction();

		// Check for new version
		m_stepActions.Add(new PredicateAction(ZENLALIAVersionHelper.Instance.CheckForNewVersion(new DelegateAction(NextActionInQueue))));

		// Check for incomplete IAPs
		m_stepActions.Add(new PredicateAction(ACBIAPHelper.Instance.CheckForIncompleteIAPs));
		
		// Check for whatsnew
		m_stepActions.Add(new PredicateAction(CheckShowWhatsNew));

		// Check for FTUE
		m_stepActions.Add(new PredicateAction(CheckStartFTUE));

		// Startup Action
		m_stepActions.Add(new PredicateAction(ExecuteStartupAction));

		// Check for daily reward
		m_stepActions.Add(new PredicateAction(CheckDailyReward));

		// Check for promo event
		m_stepActions.Add(new PredicateAction(CheckShowEventPromo));

		// Check for sales
		m_stepActions.Add(new PredicateAction(CheckShowOffer));

		// Level up rewards
		var currentLevel = ServicesByType.GetService<IProgressStatsProvider>().Level;
		// Adds one level reward step per level from 2 to the current level. Example: level 5 adds
		// 4 steps. Each step shows the lowest uncollected level, and once all are collected the
		// remaining steps finish at once.
		for (var level = 2; level <= currentLevel; level++)
		{
			m_stepActions.Add(new PredicateAction(CheckLevelRewards));
		}
		
        // Check for petbot up rewards
        m_stepActions.Add(new PredicateAction(CheckPetbotReward));

		// Check for notifications
		m_stepActions.Add(new PredicateWrapper(CheckAskForNotifications));
	}
	
	private void NextActionInQueue()
	{
		m_stepActions.Next();
	}

	/// <summary>
	/// Restores the system sleep timeout and then starts the startup queue. Promo banners and
	/// campaign and IAP requests run alongside the queue rather than as steps in it.
	/// </summary>
	protected override void OnSceneReady()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		m_stepActions.Execute();
		
		var activePromos = ZENLALIAPromoCampaigns.Instance.GetPromoItemsToDisplay();
		
		Logger.Debug("Active promos by priority: " + activePromos.Dump());
		
		if (ShouldShowPromoBanner(activePromos))
		{
			ActionFactory.CreateShowPromoBanner(activePromos).Execute();
		}

		ZENLALIAPromoCampaigns.Instance.RequestOfferCampaigns();
		ZENLALIAPromoCampaigns.Instance.RequestEventCampaigns();
		ACBIAPHelper.Instance.RequestIAPInfo();
		
		// Force the check for changes in account if we're already signed in
		if ((Luminus.Instance.IsAuthMethodActive("facebook") || Luminus.Instance.IsAuthMethodActive("google"))) 
		{
			UpdateAccountRelated();
		}
	}

	/// <summary>
	/// On later visits in the same session it only signals OnAnimsComplete. The first visit runs
	/// the full intro on the very first launch, because the persistent kMainMenuFirstTime flag is
	/// not yet stored. Later launches run the short sequence followed by OnAnimsComplete. The step
	/// returns Finished in all cases, without waiting for the animation.
	/// </summary>
	private PredicateActionResult ExecuteStartupAction()
	{
		if (!s_firstTimeInSession)
		{
			OnAnimsComplete();
			return PredicateActionResult.Finished;
		}

		s_firstTimeInSession = false;

		var currentUser = ZENLALIAProfileHelper.CurrentUserInfoOrLastUsed;
		var name = currentUser != null ? currentUser.FirstName : null;

		var dailyBoostSprocketDialogAction = new ZENLALIA.Flow.MainMenuActionFactory(new ZENLALIA.Flow.DailyBoost.MainMenuData(
			"logo-container",
			1.0f,
			Interpolation.type.QuadOut,
			name,
			new DelegateAction(OnInitialSequenceBegin),
			new DelegateAction(OnSprocketFinishedTalking),
			true
		));

		var storageFlagHelper = ServicesByType.GetService<StorageFlagHelper>();

		if (!storageFlagHelper.CheckExists(kMainMenuFirstTime))
		{
			storageFlagHelper.RecordFlag(kMainMenuFirstTime);
			dailyBoostSprocketDialogAction.CreateInitialSequenceAction().Execute();
		}
		else
		{
			new SequencialCompositeAction(
				dailyBoostSprocketDialogAction.CreateSubsequentSequenceAction(),
				new DelegateAction(OnAnimsComplete)
			).Execute();
		}

		DispatchEvent(new SceneFirstTimeReady(Scenes.Instance.CurrentLevelName));
		
		return PredicateActionResult.Finished;
	}

    #endregion

	#region onTouch
	/// <summary>
	/// In debug builds this also opens DevPanel. The monkey sound plays in every build.
	/// </summary>
	public void OnMonkeyPressed()
	{
		if (Developer.isDebugBuild)
		{
			Scenes.Instance.PushScene("DevPanel");
		}
		
		SoundManager.instance.PlaySoundOnce(SND_PETBOT_MONKEY);
	}

	public void OnParrotPressed()
	{
		SoundManager.instance.PlaySoundOnce(SND_PETBOT_PARROT);
	}

	/// <summary>
	/// Moves panel-top, the back panel and the clip centre down by the configured offset, and
	/// disables the profile, play and upgrades UIButtons. Example: with an offset of 50, a centre
	/// at y = 120 moves to 70.
	/// </summary>
	private void OnInitialSequenceBegin()
	{
		float offset = FirstTimeSlideOffset;
		// profile
		m_initialCenter.y -= offset;
		m_profileMaterial.SetVector("_Center", m_initialCenter);
		m_profileButton.enabled = false;

		// top panel
		m_playButton.enabled = false;
		m_upgradesButton.enabled = false;

		Vector3 pos = m_panelTop.transform.localPosition;
		pos.y -= offset;
		m_panelTop.transform.localPosition = pos;

		// back panel
		Transform backTransform = m_panelBackTransform.transform;
		Vector3 backPos = backTransform.localPosition;
		backPos.y -= offset;
		backTransform.localPosition = backPos;
	}

	/// <summary>
	/// Slides both panels back up by the same offset. m_initialPosition is captured at the lowered
	/// spot, so OnRenderClip adds the movement back. In the example above, the centre goes from 70
	/// back to 120 by the end of the slide.
	/// </summary>
	private void OnSprocketFinishedTalking()
	{
		float offset = FirstTimeSlideOffset;
		float time = FirstTimeSlideTime;

        // top panel
        m_initialPosition = m_panelTop.transform.localPosition;

        Vector3 pos = m_panelTop.transform.localPosition;
		pos.y += offset;
        
		// back panel
        Vector3 backPos = m_panelBackTransform.transform.localPosition;
        backPos.y += offset;

        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(time, pos), Interpolation.type.QuadOut), m_panelTop.gameObject);
        Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(time, backPos), Interpolation.type.QuadOut), m_panelBackTransform.gameObject);
        m_update = true;

        SoundManager.instance.PlaySoundOnce(SND_MENU_PANEL_UP);
		
		Anims.PerformAfterDelay(new Anims.Callback(OnBackPanelSlidedFirstTime), this.gameObject, time);
    }

	/// <summary>
	/// StartDailyBoostImmediately waits for the token before starting. AskToStartDailyBoost opens
	/// its prompt after FirstTimeSlideTime so the panel slide can finish first. ShowAccountBenefits
	/// opens the reward panel, and DoNothing does nothing.
	/// </summary>
	private void OnFBLoginSuccess(AccountLoginResultAction _action)
	{
		if (_action == AccountLoginResultAction.StartDailyBoostImmediately
			|| _action == AccountLoginResultAction.AskToStartDailyBoost)
		{
			if (_action == AccountLoginResultAction.StartDailyBoostImmediately)
			{
				CheckAutoStartDailyBoost();
			}
			else
			{
				Anims.PerformAfterDelay(new Anims.Callback(ShowAccountBenefitsAndPromptToStartDailyBoost), this.gameObject, FirstTimeSlideTime);
			}
		}
		else if (_action == AccountLoginResultAction.ShowAccountBenefits)
		{
			ActionFactory.CreateShowAccountRewardPanel().Execute();
		}
	}

	private void ShowAccountBenefitsAndPromptToStartDailyBoost()
	{
		ActionFactory.CreateShowAccountBenefitsAndPromptToStartDailyBoost().Execute();
	}

	/// <summary>
	/// Re-enables the UIButtons that OnInitialSequenceBegin turned off, then signals the guided
	/// flow.
	/// </summary>
	private void OnBackPanelSlidedFirstTime()
	{
		m_profileButton.enabled = true;
		m_playButton.enabled = true;
		m_upgradesButton.enabled = true;

		EnableButtonsAfterAnim();
		
		OnAnimsComplete();
	}

	private void OnAnimsComplete()
	{		
		GuidedFlow.OnMainMenuAnimsComplete(m_playPanel).Execute();
	}

	private void OnPlayPressed()
	{
		GuidedFlow.OnMainMenuAnimsComplete(m_playPanel).Execute();
	}
	#endregion

	private IGuidedGameFlow GuidedFlow
	{
		get { return ServicesByType.GetService<IGuidedGameFlow>(); }
	}

	#region CustomButtonSelectionLayer
	public void ButtonHover(GameObject btn)
	{
		btn.transform.localScale = Vector3.one * 0.96f;
	}

	public void ButtonUnHover(GameObject btn)
	{
		btn.transform.localScale = Vector3.one;
	}

	public void ButtonSelected(GameObject btn)
	{
		btn.transform.localScale = Vector3.one;
	}
	#endregion

	#region MainMenu

	/// <summary>
	/// Clears touch before starting. StartDailyBoost's completion action sets it again.
	/// </summary>
	public void btnDailyBoost()
	{
		if (isTouchEnabled)
		{
			isTouchEnabled = false;

			StartDailyBoost();
		}
	}

	/// <summary>
	/// Waits for exactly one UserTokenApplied event. The boost starts only if the token belongs to
	/// the same user; on a user switch it logs a warning. Both branches hide the loading gears.
	/// </summary>
	private void CheckAutoStartDailyBoost()
	{
        ActionFactory.CreateShowLoadingGears().Execute();

        EventReceiver<UserTokenApplied>.ListenOnce(LuminusDispatchProxy.Instance, (ev) =>
        {
            if (!ev.UserSwitched)
            {
                ActionFactory.CreateHideLoadingGears().Execute();
				StartDailyBoost();
            }
            else
            {
                ActionFactory.CreateHideLoadingGears().Execute();
                Logger.Warning("We just switched to another user account, therefore DailyBoost won't start.");
            }
        });
	}

    /// <summary>
    /// The click sound and the daily boost start are deferred by 30 milliseconds after the gears
    /// appear. When the boost action finishes, touch is enabled again and the loading overlays are
    /// cleared.
    /// </summary>
    private void StartDailyBoost()
    {
        ActionFactory.CreateShowLoadingGears().Execute();

		ZENLALIAAnalytics.instance.MainMenuPlayDailyBoost();

        TickHelper.SetTimeout(TimeSpan.FromMilliseconds(30), dt =>
        {
            SoundManager.instance.PlaySoundOnce(GraphicLayer.ins.SND_ID_BTN_CLICK_WOODEN);

            ActionFactory.CreateStartDailyBoost(new DelegateAction(() =>
            {
                isTouchEnabled = true;
                HideLoadingBG();
                ClearLoadingGears();
            })).Execute();
        });
    }

    public void btnWorkout()
    {
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);

            ZENLALIAAnalytics.instance.MainMenuPlayWorkout();

            ShowCustomWorkoutPanel();
        }
    }

    /// <summary>
    /// Plays the click sound, logs the locked tap and waits 0.1 seconds, then opens the upgrades
    /// shop. Once the shop is ready, after 0.5 seconds the CustomWorkout tier is highlighted for 2
    /// seconds and the overlay is then removed.
    /// </summary>
    public void btnWorkoutDisabled(string _referrer)
    {
        if (isTouchEnabled)
        {
	        new SequencialCompositeAction(
		        new DelegateAction<AudioClip>(SoundManager.instance.PlaySoundOnce, SND_ID_BTN_CLICK_WOODEN),
		        new DelegateAction<string>(ZENLALIAAnalytics.instance.MainMenuPlayWorkoutLocked, _referrer),
		        ActionFactory.CreateDelay(0.1f),
		        new DelegateAction<ShopPanel.Type, ShopPanelActions>(
			        ShopPanelManager.Open,
			        ShopPanel.Type.Upgrades,
			        new ShopPanelActions
			        {
				        OnReady = new SequencialCompositeAction(
					        new Delay(0.5f),
					        ActionFactory.CreateShowBlockingOverlay(TIER_CUSTOM_WORKOUT, true, false, Interpolation.type.SineOut),
					        new Delay(2.0f),
					        ActionFactory.CreateHideBlockingOverlay()
				        )
			        }
		        )
	        ).Execute();
        }
    }

    /// <summary>
    /// Clears touch and covers the screen before loading FreePlayMenuScene.
    /// </summary>
    public void btnFreePlay()
    {
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);

            isTouchEnabled = false;
			
			ShowLoadingGears();
			ShowLoadingBG (0.7f);			

			ZENLALIAAnalytics.instance.MainMenuPlayQuickGame();

            Scenes.Instance.GoToScene("FreePlayMenuScene");
        }
    }

    public void btnFreePlayDisabled(string _referrer)
    {
        if (isTouchEnabled)
        {
            SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK_WOODEN);

            ZENLALIAAnalytics.instance.MainMenuPlayQuickGameLocked(_referrer);
            ShopPanelManager.Open(ShopPanel.Type.Upgrades);
        }
    }

    public void btnDailyBoostDisabled(string _referrer)
    {
        if (isTouchEnabled)
        {
	        ZENLALIAAnalytics.instance.MainMenuPlayDailyBoostLocked(_referrer);

            GetDailyBoostLockedAction().Execute();
        }
    }

    /// <summary>
    /// Players who lack the show_fb_reward_first_time flag and have never used Facebook login get
    /// the create-account panel. Its success path starts the daily boost right away. Everyone else
    /// gets the sign-in try prompt.
    /// </summary>
    private IAction GetDailyBoostLockedAction()
    {
	    var perUserFlagMgr = ServicesByType.GetService<IPerUserFlagMgr>();
	    
	    if (!perUserFlagMgr.GetFlag("show_fb_reward_first_time") && !WasEverConnectedOnFacebook)
	    {
		    return new SequencialCompositeAction(
			    new DelegateAction<AudioClip>(SoundManager.instance.PlaySoundOnce, SND_ID_BTN_CLICK_WOODEN),
			    ActionFactory.CreateDelay(0.1f),
			    ActionFactory.CreateShowCreateAccountPanel(new DelegateAction<AccountLoginResultAction>(HandleAccountLoginResult, AccountLoginResultAction.StartDailyBoostImmediately), null, null, true)
			);
	    }
	    
	    return ActionFactory.CreateShowDailyBoostTryPrompt(DBTryPanel.Variant.SignInToPlayDB);
	}
	
	public void btnBetaSurvey()
	{
	}
	
	#endregion
	
	/// <summary>
	/// Loads the prefab from Resources and adds it as a child. Registering this scene as a listener
	/// lets the panel's CustomSessionSetupResult reach notify. The panel receives the minigames the
	/// player can currently play.
	/// </summary>
	private void ShowCustomWorkoutPanel()
	{
		var scene = (GameObject)Resources.Load("Prefabs/Scenes/Workout/WorkoutCreateSessionPanel");
		m_customWorkout = NGUITools.AddChild(gameObject, scene).GetComponent<CreateSessionPanel>();
		m_customWorkout.AddListener(this);

		var enabled = ZENLALIALumHelper.Instance.GetAvailableMinigamesToPlay().ToArray();
		m_customWorkout.Init(enabled, null, null);
	}

    #region Submenu button callbacks

	/// <summary>
	/// Cancels any running options panel animation first, so a quick tap in the opposite direction
	/// takes over from the current spot. The buttons swap after the fade duration. The shadow fades
	/// in, holds for the slide and fades out. The barrier is shown until the panel reaches
	/// subMenuOrigPos.
	/// </summary>
	public void SubmenuContractTapped(GameObject smenu)
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		ZENLALIAAnalytics.instance.MainMenuOptionsSubmenuClosed();
		
		var mainMenuSlidingPanelPanelAnimDuration = Vars.i.GetFloat("main_menu_sliding_panel_panel_anim_duration");
		var mainMenuSlidingPanelButtonFadeDuration = Vars.i.GetFloat("main_menu_sliding_panel_button_fade_duration");
		
		Anims.Cancel(optionsPanel);

		subMenuContractButton.gameObject.SetActive(true);
		subMenuExpandButton.gameObject.SetActive(false);
		
		Anims.Perform(new Anims.Action[] {
			new Anims.Delay(mainMenuSlidingPanelButtonFadeDuration),
			new Anims.SetActive(subMenuExpandButton.gameObject, true),
			new Anims.SetActive(subMenuContractButton.gameObject, false)
		}, subMenuContractButton.gameObject);
		
		subMenuButtonShadow.gameObject.SetActive(true);
		subMenuButtonShadow.alpha = 0.0f;
		Anims.Perform(new Anims.Action[] {
			new Anims.FadeTo(mainMenuSlidingPanelButtonFadeDuration, 1.0f),
			new Anims.Delay(mainMenuSlidingPanelPanelAnimDuration),
			new Anims.FadeTo(mainMenuSlidingPanelButtonFadeDuration, 0.0f),
			new Anims.SetActive(subMenuButtonShadow.gameObject, false)
		}, subMenuButtonShadow);

		subMenuBarrier.gameObject.SetActive(true);
		
		Anims.Perform(new Anims.Action[] {
			new Anims.ActionEase(new Anims.MoveTo(mainMenuSlidingPanelPanelAnimDuration, subMenuOrigPos), Interpolation.type.SineIn),
			new Anims.SetActive(subMenuBarrier.gameObject, false)
		}, optionsPanel);
	}

	/// <summary>
	/// Mirrors SubmenuContractTapped, but the panel waits one fade duration before sliding up to
	/// subMenuDestPos. That value must already be refreshed for the current set of controls.
	/// </summary>
	public void SubmenuExpandTapped(GameObject smenu)
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_BTN_CLICK);
		ZENLALIAAnalytics.instance.MainMenuOptionsSubmenuOpened();
		
		var mainMenuSlidingPanelPanelAnimDuration = Vars.i.GetFloat("main_menu_sliding_panel_panel_anim_duration");
		var mainMenuSlidingPanelButtonFadeDuration = Vars.i.GetFloat("main_menu_sliding_panel_button_fade_duration");
		
		Anims.Cancel(optionsPanel);

		subMenuExpandButton.gameObject.SetActive(true);
		subMenuContractButton.gameObject.SetActive(false);
		
		Anims.Perform(new Anims.Action[] {
			new Anims.Delay(mainMenuSlidingPanelButtonFadeDuration),
			new Anims.SetActive(subMenuContractButton.gameObject, true),
			new Anims.SetActive(subMenuExpandButton.gameObject, false)
		}, subMenuExpandButton.gameObject);
		
		subMenuButtonShadow.gameObject.SetActive(true);
		subMenuButtonShadow.alpha = 0.0f;
		Anims.Perform(new Anims.Action[] {
			new Anims.FadeTo(mainMenuSlidingPanelButtonFadeDuration, 1.0f),
			new Anims.Delay(mainMenuSlidingPanelPanelAnimDuration),
			new Anims.FadeTo(mainMenuSlidingPanelButtonFadeDuration, 0.0f),
			new Anims.SetActive(subMenuButtonShadow.gameObject, false)
		}, subMenuButtonShadow);

		subMenuBarrier.gameObject.SetActive(true);
		
		Anims.Perform(new Anims.Action[] {
			new Anims.Delay(mainMenuSlidingPanelButtonFadeDuration),
			new Anims.ActionEase(new Anims.MoveTo(mainMenuSlidingPanelPanelAnimDuration, subMenuDestPos), Interpolation.type.SineIn),
			new Anims.SetActive(subMenuBarrier.gameObject, false)
		}, optionsPanel);
	}
	#endregion

	/// <summary>
	/// Also runs on the first activation, before Start has found m_playPanel and m_profileFrame.
	/// That is why those two are null-checked here and in UpdateProfileFrame.
	/// </summary>
	private void OnEnable()
	{
		SoundManager.instance.SetNewBgMusic(SND_ID_MENU_BG, false, 0f);
		UpdateAvailableUpgradesBadge();
		UpdateProfileFrame();

		if (m_playPanel != null)
		{
			m_playPanel.UpdateLocks();
		}
		
		ClearLoadingGears();
	}

	/// <summary>
	/// Uses the VIP ring and its larger size when FreePass is unlocked, and the normal ring
	/// otherwise.
	/// </summary>
	private void UpdateProfileFrame()
	{
        if (m_profileFrame != null)
        {
			if (ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass"))
			{		
				m_profileFrame.spriteName = PROFILE_FRAME_VIP;
				m_profileFrame.width = (int)m_profileVipDimensions.x;
				m_profileFrame.height = (int)m_profileVipDimensions.y;
			}
			else
			{
				m_profileFrame.spriteName = PROFILE_FRAME;
				m_profileFrame.width = (int)m_profileDimensions.x;
				m_profileFrame.height = (int)m_profileDimensions.y; 
			}
		}
	}

    /// <summary>
    /// Hides all four engravings and then shows at most one for the current energy source. A source
    /// not listed in the switch leaves all of them hidden.
    /// </summary>
    private void UpdateEnergySourceEngravings()
	{
        m_engraving_EnergyGenerator.gameObject.SetActive(false);
        m_engraving_MonthlyPass.gameObject.SetActive(false);
        m_engraving_FreePass.gameObject.SetActive(false);
        m_engraving_FreeEnergy.gameObject.SetActive(false);
		
		var energySource = ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
        switch (energySource)
        {
            case EnergySource.TempEnergyPass:
                m_engraving_EnergyGenerator.gameObject.SetActive(true);
                break;
            case EnergySource.EternalHeart:
                m_engraving_FreePass.gameObject.SetActive(true);
                break;
            case EnergySource.TempPremiumPass:
                m_engraving_MonthlyPass.gameObject.SetActive(true);
                break;
            case EnergySource.FreeTempEnergyPass:
                m_engraving_FreeEnergy.gameObject.SetActive(true);
                break;
        }
	}

	private void UpdateAvailableUpgradesBadge()
	{
		var uo = ZENLALIALumHelper.Instance.GetCurrentlyUnlockableResources();
		CreateUpgradesBadgeWithNumber(uo.Count);
	}
	
	#region Store flow

	/// <summary>
	/// Destroys any earlier client first, so only one store client listens for IAPs at a time.
	/// </summary>
	private void SetupStore()
	{
		DestroyStore();

        m_storeClient = new StoreClient(
            StoreActionProviderFactory.GetMainMenuStoreProvider(gameObject),
			new SimpleStoreIAPPolicy(true, !AppConfig.LuminusOfflineOnly),
			ValleRia.Application.ServicesByID.GetService<ValleRia.Network.Connectivity.IBroadcastingDetector>("luminus_connectivity_detector"));

		m_storeClient.ListenForIAPs();
	}

	private void DestroyStore()
	{
		if (m_storeClient != null)
		{
			m_storeClient.Destroy();
		}

		m_storeClient = null;
	}

	#endregion

	#region CustomAction

	/// <summary>
	/// Shows What's New only when the provider allows it for this version and the app was not first
	/// installed at this version. A fresh install therefore skips it. When shown, the panel resumes
	/// the queue on close.
	/// </summary>
	private PredicateActionResult CheckShowWhatsNew()
	{
		var versionInfoProvider = ServicesByType.GetService<GameVersionInfoProvider>();

		var newVersion = versionInfoProvider.ShouldShowInfoForVersion(SW.AppHelper.Version) && SW.AppHelper.FirstVersion != SW.AppHelper.Version;
		if (!newVersion)
		{
			return PredicateActionResult.Finished;
		}

		ActionFactory.CreateShowWhatsNewPanel(SW.AppHelper.Version, new DelegateAction(NextActionInQueue)).Execute();

		return PredicateActionResult.Ongoing;
	}

	private PredicateActionResult CheckStartFTUE()
	{
		ServicesByType.GetService<IGuidedGameFlow>().OnMainMenuReady().Execute();
		
		return PredicateActionResult.Finished;
	}

	/// <summary>
	/// Needs at least one game beyond the guided minigames. Example: with 3 guided minigames, 4
	/// plays are required. A run within 10 minutes of the last one is skipped. After the rule runs,
	/// the queue continues from the daily_reward transaction in notify.
	/// </summary>
	private PredicateActionResult CheckDailyReward()
	{
		if (TotalGamesPlayed < FTUEConsts.GuidedMinigames.Count + 1)
		{
			return PredicateActionResult.Finished;
		}

		if (DateTime.Now - m_lastDailyBoostExecution < TimeSpan.FromMinutes(10))
		{
			return PredicateActionResult.Finished;
		}
		
		m_lastDailyBoostExecution = DateTime.Now;

		ZENLALIALumHelper.Instance.ExecuteDailyRewardRule();
		
		return PredicateActionResult.Ongoing;
	}

	/// <summary>
	/// Uses the same 15-game threshold as ShouldShowPromoBanner. A null action from the campaigns
	/// means there is nothing to show.
	/// </summary>
	private PredicateActionResult CheckShowEventPromo()
	{
		if (TotalGamesPlayed < 15)
		{
			return PredicateActionResult.Finished;
		}
		var eventAction = ZENLALIAPromoCampaigns.Instance.GetCheckShowFirstPromoEvent();
		if (NullAction.ActionIsNull(eventAction))
		{
			return PredicateActionResult.Finished;
		}
		eventAction.Execute();
		return PredicateActionResult.Ongoing;
	}
	
	private PredicateActionResult CheckShowOffer()
	{
		var offerAction = ZENLALIAPromoCampaigns.Instance.GetCheckShowFirstActiveOffer();
		if (NullAction.ActionIsNull(offerAction))
		{
			return PredicateActionResult.Finished;
		}
		offerAction.Execute();
		return PredicateActionResult.Ongoing;
	}

	private int TotalGamesPlayed
	{
		get { return ServicesByType.GetService<IHistoricalMetricsProvider>().GetTimesPlayedAnyMinigameInThisVersion(); }
	}

	/// <summary>
	/// If dailyreward_last_cycle_pos is 0, idx stays -1, so HandleDailyRewardResult shows no panel
	/// and resumes the queue. Otherwise the normalised reward index is passed on. Tokens come from
	/// the transaction's diff state, and are 0 when there is none.
	/// </summary>
	private void HandleDailyRewardTransaction(TransactionResults _results)
	{
		int index = Luminus.Instance.GameMetricsMgr.GetMetric("dailyreward_last_cycle_pos", -1);
		int idx = -1;
		if (index != 0)
		{
			idx = Luminus.Instance.GameMetricsMgr.GetMetric("dailyreward_current_reward_index_norm", -1);
		}

		int earned = 0;
		if (_results.DiffState != null)
		{
			earned = _results.DiffState.GetResourceCount("tokens");
		}

		SW.Logger.Debug(" HandleDailyRewardResult(" + index + ", " + earned + ") -- > rule success=" + _results.Result.success + ", " + _results.Result.message);
		HandleDailyRewardResult(idx, earned);
	}

	/// <summary>
	/// Returns the lowest level from 2 up to the current level whose level resource the user lacks,
	/// or -1 when every one has been collected.
	/// </summary>
	private int GetFirstNonCollectedLevelRewards()
	{
		var currentLevel = ServicesByType.GetService<IProgressStatsProvider>().Level;
		for (var level = 2; level <= currentLevel; level++)
		{
			var resourceId = LevelInfoUtils.GetLevelID(level);
			if (!Luminus.Instance.UserHasResource(resourceId))
			{
				return level;
			}
		}

		return -1;
	}
	
	private PredicateActionResult CheckLevelRewards()
	{
		var level = GetFirstNonCollectedLevelRewards();
		if (level > 0)
		{
			ActionFactory.CreateShowLevelUp(level, StandardActionFactory.CreateDelegate(NextActionInQueue)).Execute();
			return PredicateActionResult.Ongoing;
		}

		return PredicateActionResult.Finished;
	}
	
    /// <summary>
    /// Level 1 players, or players with no newly unlocked perk, skip this step. Otherwise the perk
    /// panel opens and resumes the queue on close.
    /// </summary>
    private PredicateActionResult CheckPetbotReward()
    {
	    var progressStatsProvider = ServicesByType.GetService<IProgressStatsProvider>();
	    
        if (progressStatsProvider.Level == 1)
        {
            return PredicateActionResult.Finished;
        }

        var petbotAvailabilityProvider = ServicesByType.GetService<IPerkAvailabilityProvider>();
        var petbotRewardInfo = petbotAvailabilityProvider.GetNextNewUnlockedPerk();

        if (petbotRewardInfo == null)
        {
            return PredicateActionResult.Finished;
        }

        ActionFactory.CreateShowPetbotPromoPanel(PetbotPromoPanel.Variant.JustUnlocked, petbotRewardInfo, new DelegateAction(NextActionInQueue)).Execute();

        return PredicateActionResult.Ongoing;
    }

	private void CheckAskForNotifications()
	{
		var notificationsRegistrationHelper = ServicesByType.GetService<NotificationsRegistrationHelper>();

		notificationsRegistrationHelper.Check(NotificationsRegistrationHelper.RegistrationPoint.MainMenuScene);
	}

	#endregion

    private void HandleQuickGameTransaction(TransactionResults _results)
    {
        if (_results.Success)
        {
            m_playPanel.UpdateLocks();
        }
    }

    private void HandleCustomWorkoutTransaction(TransactionResults _results)
    {
        if (_results.Success)
        {
            m_playPanel.UpdateLocks();
        }
    }

    /// <summary>
    /// The reward panel opens only when both the day and the token count are positive, and touch is
    /// disabled while it is up. Any other case resumes the queue at once.
    /// </summary>
    private void HandleDailyRewardResult(int _rewardDay, int _tokensEarned)
    {
        if (_rewardDay > 0 && _tokensEarned > 0)
        {
            isTouchEnabled = false;

            var panel = NGUITools.AddChild(this.gameObject, dailyAwardsPrefab.gameObject);
            var dailyAwardsPanel = panel.GetComponent<DailyAwardsPanel>();
            dailyAwardsPanel.ShowReward(_rewardDay, _tokensEarned, ZENLALIALumHelper.Instance.GetDailyRewardTokens(), OnDailyRewardsPanelClosed);
        }
        else
        {
            NextActionInQueue();
        }
    }

	/// <summary>
	/// Offers a video for extra tokens, valued from the VideoExtraDailyReward resource's worth.
	/// Either answer re-enables touch. Declining resumes the queue, and accepting goes to
	/// ShowDailyRewardExtraVideo.
	/// </summary>
	private void OnDailyRewardsPanelClosed()
    {
		var tokens = new FriendlyGameResource(Luminus.Instance.GetResource("VideoExtraDailyReward")).VirtualWorth.GetResourceCount("tokens");

	    var title = TextManager.Translate("titleDailyRewardsGetMore");
	    ActionFactory.CreateShowTokenInfoPanel(
		    string.Format(TextManager.Translate("msgDailyRewardsGetMore"), tokens),
		    title,
		    TextManager.Translate("msgWatchVideo"),
		    TextManager.Translate("btnNoThanks"),
		    n =>
		    {
			    isTouchEnabled = true;
			    
			    if (n.accepted)
			    {
				    ShowDailyRewardExtraVideo();
			    }
			    else
			    {
				    NextActionInQueue();
			    }
		    }).Execute();
    }

	/// <summary>
	/// Requests one rewarded ad with a fixed value of 5. If no ad is shown, ads are cached again
	/// and the player is told. Otherwise the next UserStateChange shows an alert with the tokens
	/// gained, for example "5" followed by the translated text.
	/// </summary>
	private void ShowDailyRewardExtraVideo()
	{
		var placement = ShopUtils.AdPlacementByResource("VideoExtraDailyReward");
		var shown = m_storeClient.ShowRewardedAd(1, placement, "VideoExtraDailyReward",
			5); // hardcoded to avoid checking player's experience or doing another request to the server

		if (!shown)
		{
			ServicesByType.GetService<ValleRia.Ads.IAdPublisher>().CacheAllAds();
			ActionFactory.CreateShowNotificationPanel(TextManager.Translate("msgVideoAdsNotEnough"), TextManager.Translate("btnOK")).Execute();
			ZENLALIAAnalytics.instance.NotEnoughAdsForReward(1, placement, "VideoExtraDailyReward", 5);
		}
		else
		{
			EventReceiver<UserStateChange>.ListenOnce(LuminusDispatchProxy.Instance, (ev) =>
			{
				var tokens = ev.DiffState.GetResourceCount("tokens");
				ShowTokenAlert(string.Format("{0} {1}", tokens, TextManager.Translate("alertMsg_WATCH_VIDEO")));
			});
		}
	}

	/// <summary>
	/// Returns true at the first promo that is either an expiring event, once at least 15 games
	/// have been played, or an offer that the banner display filter accepts. An empty list returns
	/// false.
	/// </summary>
	private bool ShouldShowPromoBanner(IList<AbstractPromotionalItem> _promos)
	{
		var gamesPlayed = TotalGamesPlayed;
		foreach (var promo in _promos)
		{
			if (promo is ExpiringPromoEvent && gamesPlayed >= 15)
			{
				return true;
			}

			var offer = promo as Offer;
			if (offer != null)
			{
				var displayFilter = ServicesByID.GetService<IOfferDisplayFilter>("offer_banner_display_filter");

				var display = displayFilter.ShoulDisplayOffer(offer);
				if (display)
				{
					return true;
				}
			}
		}

		return false;
	}

	#region OnTouch
	public void OpenDevPanel()
	{
		if (Developer.isDebugBuild)
		{
			Scenes.Instance.PushScene("DevPanel");
		}
	}

	public void OpenPerkPanel()
	{
		if (Developer.isDebugBuild)
		{
			Scenes.Instance.PushScene("PerksPanel");
		}
	}
	#endregion

	private float FirstTimeSlideOffset
	{
		get { return Vars.i.GetFloat("main_menu_sequence_top_panel_offset"); }
	}

	private float FirstTimeSlideTime
	{
		get { return Vars.i.GetFloat("main_menu_sequence_top_panel_time"); }
	}

	/// <summary>
	/// The local flag is true when no panels are open. In that case the dev button is shown and the
	/// store client is rebuilt; otherwise the client is destroyed.
	/// </summary>
	private void OnPanelVisibilityEvent()
	{
		var anyPanelIsOpen = GenericPanelMgr.TotalOpenPanels == 0;
		btnDev.gameObject.SetActive(anyPanelIsOpen);

		// HACK: Stop listening for in-app purchases while a panel is open, so the panel that opens can handle
		// the events as needed (ex. in app product purchasing)
		if (anyPanelIsOpen)
		{
			SetupStore();
		}
		else
		{
			DestroyStore();
		}
	}
	
	private bool IsConnectedOnFacebook
	{
		get { return Luminus.Instance.IsAuthMethodActive("facebook"); }
	}
	
	private bool WasEverConnectedOnFacebook
	{
		get { return IsConnectedOnFacebook || Luminus.Instance.GetPastAuthMethods().Any(item => item.Method == "facebook"); }
	}
	
	#region Badges
	/// <summary>
	/// Counts above 9 use the wide "-dbl" sprite. For example, 12 uses "btn-badge-dbl" and 3 uses
	/// "btn-badge". Zero or less hides the badge.
	/// </summary>
	private void CreateUpgradesBadgeWithNumber(int upgradesAvailable)
	{
		if (upgradesAvailable > 0)
		{
			upgradesBadgeIcon.gameObject.SetActive(true);
			upgradesBadgeIcon.spriteName = "btn-badge" + (upgradesAvailable > 9 ? "-dbl" : string.Empty);
			upgradesBadgeIcon.MakePixelPerfectAndAdapt();
			upgradesBadgeLabel.text = upgradesAvailable.ToString();
		} else
		{
			upgradesBadgeIcon.gameObject.SetActive(false);
		}
	}
	#endregion

	public void SprocketFaceTap()
	{
		SoundManager.instance.PlaySoundOnce(SND_ID_SPROCKET_FACE_TAP);
	}

	#region Event Handlers 
	/// <summary>
	/// For completed transactions, the resource list is checked for SingleGameMode first, then
	/// CustomWorkout, then the daily_reward rule, and only the first match is handled. Any custom
	/// session result re-enables touch.
	/// </summary>
	public override void notify(Event _event)
	{
		if (_event.type == "TransactionComplete")
		{
			var completeEvent = (TransactionComplete)_event;
			if (completeEvent != null 
				&& completeEvent.Results != null 
				&& completeEvent.Results.TransactionParams != null)
			{
				var rule = completeEvent.Results.TransactionParams.rule;

				if (completeEvent.Results.TransactionParams.resourceList.Contains("SingleGameMode"))
				{
					HandleQuickGameTransaction(completeEvent.Results);
				}
				else if (completeEvent.Results.TransactionParams.resourceList.Contains("CustomWorkout"))
				{
					HandleCustomWorkoutTransaction(completeEvent.Results);
				}
				else if (completeEvent.MatchesTransactionRule("daily_reward"))
				{
					HandleDailyRewardTransaction(completeEvent.Results);
				}
			}
		}
		else if (_event.type == "UserStateChange")
		{
			UpdateAvailableUpgradesBadge();
			UpdateEnergySourceEngravings();
		}
		else if (_event.type == "ExpiringAccessChange")
		{
			UpdateEnergySourceEngravings();
		}
		else if (_event.type == "CustomSessionSetupResult")
		{
			isTouchEnabled = true;
			var result = _event as CustomSessionSetupResultEvent;
			if (result.Result == CustomSessionSetupResultType.Play)
			{
				ActionFactory.CreateStartCustomWorkout(result.Minigames).Execute();
			}
			else if (result.Result == CustomSessionSetupResultType.Cancel)
			{
				// On cancel the button handlers are registered again and the custom workout panel
				// is destroyed.
				RegisterButtonHandlers();
				Destroy(m_customWorkout.gameObject);
			}
		}
		else if (_event.type == "ProfilePicEventReady")
		{
			var evt = _event as ProfilePicReady;
			// Only a picture of normal size triggers a refresh, because that is the size
			// UpdateAccountRelated loads.
			if (evt.size == PicSize.Normal)
			{
				UpdateAccountRelated();
			}
		}
		else if (_event.type == "AccountLoginSuccess")
		{
			UpdateAccountRelated();
		}
		else if (_event.type == "AccountLogout")
		{
			UpdateAccountRelated();
		}
		else if (_event.type == "ProfilePanelEvent")
		{
			var panelEvent = _event as ZENLALIA.Flow.ProfilePanelEvent;
			if (panelEvent.EventType == ZENLALIA.Flow.ProfilePanelEvent.Type.Hidden)
			{
				isTouchEnabled = true;
			}
		}
		else if (_event.type == "PanelOpened")
		{
			OnPanelVisibilityEvent();
		}
		else if (_event.type == "PanelClosed")
		{
			OnPanelVisibilityEvent();
		}
	}
    #endregion

    /// <summary>
    /// Helper for determining which submenu controls should be displayed and
    /// calculating the required position change from when the submenu is
    /// closed to when it is open.
    /// </summary>
    private class SubmenuHelper
    {
		/// <summary>
		/// SlideButton is always present where the slide button is used. RefreshControls leaves it
		/// out of the count that sets how far the panel travels.
		/// </summary>
		public enum SubmenuControl
		{
			SlideButton,
			Settings,
			GamingNetworkLogin,
			Leaderboards,
			Achievements
		}
		
		/// <summary>
		/// Finds the five child controls once. RefreshControls then only toggles them.
		/// </summary>
		public SubmenuHelper(UITable _table) {
			m_table = _table;
			StoreControls(m_table);
		}

		/// <summary>
		/// Sets each control's active state before calling Reposition, so the table lays out only
		/// the visible controls. The count that is returned excludes the slide button.
		/// </summary>
		public int RefreshControls() {
			
			var activeControls = ActiveControls;
			
			// Manipulating the inactive objects produces an error, so this code was structured to set all the target objects active status at the first iteration in a more static way
			// and then reposition
			
			UpdateControl(SubmenuControl.SlideButton, activeControls, m_slideButtonContainer);
			UpdateControl(SubmenuControl.Settings, activeControls, m_settings);
			UpdateControl(SubmenuControl.GamingNetworkLogin, activeControls, m_login);
			UpdateControl(SubmenuControl.Leaderboards, activeControls, m_leaderboards);
			UpdateControl(SubmenuControl.Achievements, activeControls, m_achievements);
			
			// Update positions
			m_table.Reposition();
			
			var activeCount = activeControls.Where(item => item != SubmenuControl.SlideButton).Count();
			return activeCount;
		}
		
		private void StoreControls(UITable _table) {
			m_slideButtonContainer = _table.transform.Find("slide_buttons").gameObject;
			m_settings = _table.transform.Find("settings_btn").gameObject;
			m_login = _table.transform.Find("login_btn").gameObject;
			m_leaderboards = _table.transform.Find("leaderboards_btn").gameObject;
			m_achievements = _table.transform.Find("achievements_btn").gameObject;
		}
		
		/// <summary>
		/// On Android, the leaderboards and achievements buttons use the GPGS sprite for all four
		/// button states.
		/// </summary>
		private void UpdateControl(SubmenuControl _type, IList<SubmenuControl> _activeControls, GameObject _control) {
			
			var active = _activeControls.Contains(_type);
			_control.SetActive(active);
			
			if (SW.PlatformIsAndroid) {
				var button = _control.GetComponent<UIButton>();
				string overrideSprite = null;
				
				if (_type == SubmenuControl.Leaderboards) {
					overrideSprite = "btn-leaderboards_GPGS";
				}
				else if (_type == SubmenuControl.Achievements) {
					overrideSprite = "btn-achievements_GPGS";
				}
				
				if (overrideSprite != null) {
					button.normalSprite = overrideSprite;
					button.hoverSprite = overrideSprite;
					button.pressedSprite = overrideSprite;
					button.disabledSprite = overrideSprite;
				}
			}
		}
		
		/// <summary>
		/// Builds a new list on each read. Android shows Leaderboards and Achievements after gaming
		/// network login and GamingNetworkLogin before it. Windows platforms show only Settings,
		/// which gives a count of 1. Other platforms show four controls, which gives a count of 3.
		/// </summary>
		public IList<SubmenuControl> ActiveControls {
			get {
				
				if (SW.PlatformIsAndroid) {
					if (IsGamingNetworkAuthenticated) {
						return new List<SubmenuControl> {
							// Slide button is always displayed
							SubmenuControl.SlideButton,
							SubmenuControl.Settings,
							SubmenuControl.Leaderboards,
							SubmenuControl.Achievements
						};
					}
					
					// Slide button is always displayed
					return new List<SubmenuControl> {
						SubmenuControl.SlideButton,
						SubmenuControl.Settings,
						SubmenuControl.GamingNetworkLogin
					};
				}
				else if (SW.PlatformIsWindows || SW.PlatformIsWindowsPhone) {
					// We're already on PlayStore/Microsoft store. No need for a sliding submenu as we also don't have the space for all buttons
					return new List<SubmenuControl> {
						SubmenuControl.Settings
					};
				}
				
				// Slide button is always displayed on other platforms, such as standalone
				return new List<SubmenuControl> {
					SubmenuControl.SlideButton,
					SubmenuControl.Settings,
					SubmenuControl.Leaderboards,
					SubmenuControl.Achievements
				};
			}
		}
		
		/// <summary>
		/// Queries the default service's manager on each read, so the result follows the current
		/// login state.
		/// </summary>
		private bool IsGamingNetworkAuthenticated {
			get {
				var gameId = DefaultPlatformFactory.GetDefaultServiceID();
				return SW.GameServices.GetManagerByID(gameId).IsAuthenticated();
			}
		}
		
		private UITable m_table;
		private GameObject m_slideButtonContainer;
		private GameObject m_settings;
		private GameObject m_login;
		private GameObject m_leaderboards;
		private GameObject m_achievements;
    }
}
