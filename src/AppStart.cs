using UnityEngine;
using System.Collections;
using System.Linq;
using System.IO;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Alerts;
using ValleRia.AppStores;
using ValleRia.IO;
using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using ValleRia.PersistentStorage;
using ValleRia.Sharing;
using ValleRia.Games.Gamification;
using ValleRia.Unity.Games.Gamification;
using ValleRia.Unity.Network.Connectivity;
using ValleRia.Unity.Social;
using ValleRia.Network.Connectivity;
using ValleRia.Network.Connectivity.Events;
using ValleRia.Social;
using Brimenex.Core;
using Brimenex.Content.Core;
using Brimenex.Events;
using ZENLALIA;
using ZENLALIA.Migration;
using ZENLALIA.Scenes;

/// <summary>
/// The loader on the first scene, beside PreloadingScene: brings up the framework, the content,
/// the backend and the services, logs in, loads the player's state and opens the main menu.
/// </summary>
public class AppStart : MonoBehaviour, IEventReceiver
{
	public enum State
	{
		NotStarted,
		InitializingCore,
		LoadingContent,
		Authenticating,
		Authenticated,
		NewLuminusConnectionModeApplied,
		RetrievingResources,
		RetrievingUserState,
		RetrievingMetrics,
		UserStateRetrieved,
		GamingNetworkSignIn,
		Complete
	}

	private State m_state = State.NotStarted;
	private bool m_loggedIn;
	private bool m_contentLoaded;

	public State CurrentState
	{
		get { return m_state; }
	}

	/// <summary>
	/// The last Sync event of the backend; null until the synchronization starts.
	/// </summary>
	public Sync SynchronizationProgress { get; private set; }

	/// <summary>
	/// The share of the start-up steps done, from 0 to 1.
	/// </summary>
	public float GetLoadingProgress()
	{
		return (float)m_state / (float)State.Complete;
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// PreloadingScene starts its intervals in its Start, so the tick agent comes first.
		SW.SetTickAgent(new UnityTickAgent());
	}

	IEnumerator Start()
	{
		SetState(State.InitializingCore);
		SW.Init(AppConfig.ZENLALIA_APP_ID, AppConfig.ZENLALIA_APP_NAME, false);
		ValleRia.Logging.SimpleUnityLogger logger = new ValleRia.Logging.SimpleUnityLogger();
		SW.SetDefaultLogger(logger);
		ValleRia.Logging.Logger.SetLogger(logger);
		SW.CreatePersistentStorage(new UnityStorageFactory());
		SW.SetPlatformDetector(new MacroPlatformDetector());
		SW.SetAppStateChangeHelper(UnityAppStateChangeHelper.Instance);
		// The app helper keeps the session's run time on the helper's quit (sw_appRuntime).
		SW.AppHelper.SetAppStateChangeHelper(SW.AppStateHelper);
		SW.SetAlerts(new NativeAlertsUI());
		// The results' share asks for the Facebook sharer, the main menu's and settings' mails for the email one.
		SW.SetSharerFactory(new ServiceBasedSharerFactory(new System.Collections.Generic.Dictionary<string, ISharer> {
			{ ValleRia.Sharing.Consts.Facebook.ServiceName, new FacebookSharer() },
			{ ValleRia.Sharing.Consts.Email.ServiceName, new MailtoEmailSharer() }
		}));
		SW.SetAppStore(new UniBillStore(
			StandardPurchaseHistoryStorageFactory.CreateStorage(
				new FixedPathProvider(Path.Combine(Application.persistentDataPath, "purchases_successful")),
				new FixedPathProvider(Path.Combine(Application.persistentDataPath, "purchases_delivered"))),
			new ResourceBasedProductOwnershipProvider()));
		SW.AppHelper.SetVersionProvider(new ValleRia.Application.Unity.AppVersionProvider());
		SW.AppHelper.LoadState();
		UnityConnectivity.Init();
		ServicesSetup.SetupCoreUtils();
		ServicesSetup.SetupNotifications();
		// Facebook's start asks the detector once, and until the checks' first answer it reports no connection.
		bool connectivityKnown = false;
		EventReceiver<ConnectivityResult>.ListenOnce(ServicesByType.GetService<IBroadcastingDetector>(), _ev => connectivityKnown = true,
			_ev => _ev.Status == ConnectionStatus.Online || _ev.Status == ConnectionStatus.Offline);
		while (!connectivityKnown)
		{
			yield return null;
		}
		FBHelper.Init(ServicesByType.GetService<IBroadcastingDetector>(), new PlatformFBWrapperFactory(), AppConfig.ZENLALIA_FACEBOOK_APP_ID, null);
		ZENLALIAAnalytics.instance.AppStarted();
		yield return null;

		SetState(State.LoadingContent);
		yield return StartCoroutine(GetComponent<GraphicLayer>().InitializeAsync(null));
		yield return StartCoroutine(Vars.i.LoadAsync(null));
		SoundManager.instance.Initialize();
		yield return StartCoroutine(TextManager.SetCurrentLangsAsync(null, TextManager.GetCurrentLanguage(), false));
		yield return StartCoroutine(TextManager.SetCurrentLangsAsync(null, TextManager.GetCurrentWordsLanguage(), true));

		// The migrations before the login set up a scratch backend of their own and reset it, so
		// they end before the real one is set up.
		bool migrated = false;
		EventReceiver<MigrationQueueComplete>.ListenOnce(ZENLALIAMigrationHelper.Instance, _ev => migrated = true);
		ZENLALIAMigrationHelper.Instance.RunMigrations(MigrationLoginPolicy.ManualLogin);
		while (!migrated)
		{
			yield return null;
		}

		SetState(State.Authenticating);
		Luminus.Instance.AddListener(this);
		Luminus.Instance.Setup(ZENLALIAConfig.GetStandardConfig(Application.persistentDataPath));
		ServicesSetup.SetupAll();
		AnalyticsSetup.SetupServices();
		Luminus.Instance.Login();
		while (!m_loggedIn)
		{
			yield return null;
		}
		ZENLALIAAnalytics.instance.PreloadingProgress("Preloading:LoginComplete");

		SetState(State.RetrievingResources);
		Luminus.Instance.RequestStandardUserContent();
		while (!m_contentLoaded)
		{
			yield return null;
		}
		SetState(State.UserStateRetrieved);
		ZENLALIAAnalytics.instance.PreloadingProgress("Preloading:StateLoaded");

		// The energy's refill delays read the runtime variables and the resources just loaded.
		ServicesSetup.SetupEnergyRelated();
		ServicesSetup.SetupLuckySpin();
		ServicesSetup.SetupAdPublisher();
		ZENLALIAImportantEventSupervisor.Instance.Init();
		ZENLALIASocialUtils.CheckAutoLogin();
		if (SynchronizationProgress == null)
		{
			// Nothing was left to synchronize: the loading screen's last stage shows it done.
			SynchronizationProgress = new Sync(Sync.Type.End, 0, 0);
		}

		DefaultPlatformFactory platformFactory = new DefaultPlatformFactory();
		IGameService gamingNetwork = platformFactory.CreateServiceClient();
		SW.GameServices.Add(gamingNetwork);
		SW.GameServices.Leaderboards = platformFactory.CreateLeaderboardsMgr();
		SW.GameServices.Achievements = platformFactory.CreateAchievementsMgr();
		if (ZENLALIASocialUtils.ShouldAutoLoginOnGamingNetwork())
		{
			SetState(State.GamingNetworkSignIn);
			gamingNetwork.Initialize(new GameServiceConfig());
			gamingNetwork.AuthenticatePlayer();
			yield return null;
		}

		SetState(State.Complete);
		ZENLALIAAnalytics.instance.AppReady();
		// The migrations after the login (a new player's first petbot slot, ...) run on the player's
		// state, the loading bar showing them; the account switch's supervisor then listens for a switch's own.
		migrated = false;
		EventReceiver<MigrationQueueComplete>.ListenOnce(ZENLALIAMigrationHelper.Instance, _ev => migrated = true);
		ZENLALIAMigrationHelper.Instance.RunMigrations(MigrationLoginPolicy.PostLogin);
		while (!migrated)
		{
			yield return null;
		}
		ZENLALIAAccountSwitchSupervisor.Instance.Init();
		Scenes.Instance.GoToScene("MainMenu");
	}

	private void SetState(State _state)
	{
		m_state = _state;
		Debug.Log("AppStart: " + _state);
	}

	public void notify(ValleRia.Events.Event _event)
	{
		// Once complete, the backend's later events (a game's new state) are no step of the start.
		if (m_state == State.Complete)
		{
			return;
		}
		switch (_event.type)
		{
		case UserTokenApplied.EVENT_ID:
			SetState(State.Authenticated);
			break;
		case CommandExecution.EVENT_ID:
			// The login ends with or without a token; offline it goes on with the last one used.
			CommandExecution execution = _event as CommandExecution;
			if (execution.CommandStatus == CommandExecution.Status.Finished && execution.Commands != null && execution.Commands.Any(_command => _command.type == "login"))
			{
				m_loggedIn = true;
			}
			break;
		case ConnectionModeChanged.EVENT_ID:
			if (m_state >= State.Authenticating && m_state < State.Complete)
			{
				SetState(State.NewLuminusConnectionModeApplied);
			}
			break;
		case ResourcesChange.EVENT_ID:
			SetState(State.RetrievingUserState);
			break;
		case UserStateChange.EVENT_ID:
			SetState(State.RetrievingMetrics);
			break;
		case StandardContentLoaded.EVENT_ID:
			m_contentLoaded = true;
			break;
		case Sync.EVENT_ID:
			SynchronizationProgress = _event as Sync;
			break;
		}
	}
}
