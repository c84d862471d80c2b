using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Utils.Date;
using Brimenex.Authentication;
using Brimenex.Commands;
using Brimenex.ConnectionMode;
using Brimenex.Errors;
using Brimenex.Events;
using Brimenex.Events.Public;
using Brimenex.GameMetrics;
using Brimenex.Leaderboards;
using Brimenex.Offline;
using Brimenex.Resources;
using Brimenex.State;
using Brimenex.Synchronization;

namespace Brimenex.Core
{
	/// <summary>
	/// The backend client as the game uses it: one shared instance that is set up from a config,
	/// logs the user in, runs commands (online against the game server or offline against the local
	/// cache and rules, as the connection mode decides) and keeps what they return: the user state,
	/// the game metrics, the resources, the runtime environment and the leaderboard rankings.
	/// The commands run on a worker thread; their events reach the listeners of the instance on the
	/// main thread, at the next tick (the runner waits two ticks between commands for that), and
	/// those its config chooses are then dispatched again on <see cref="LuminusDispatchProxy"/>.
	/// </summary>
	public class Luminus : MainThreadEventDispatcher, IIdentificationInfoProvider, IEventReceiver
	{
		/// <summary>
		/// The managers hear the events before anyone else, so listeners read the new state.
		/// </summary>
		private const int kManagerPriority = 1000;
		private const int kOwnPriority = 500;

		private static object s_lock = new object();
		private static Luminus s_instance;

		private UserStateMgr m_userStateMgr;
		private GameMetricsMgr m_gameMetricsMgr;
		private ResourceMgr m_resourceMgr;
		private RuntimeEnvMgr m_runtimeEnvMgr;
		private RuleExecutionMgr m_ruleManager;
		private LeaderboardsMgr m_leaderboardsMgr;

		private IConfig m_config;
		private IRelayDecisionMaker m_relayDecisionMaker;
		private IAuthStorage m_authStorage;
		private ISelectedAuthMethodProvider m_selectedAuthMethodProvider;
		private IUserTokenStorage m_userTokenStorage;
		private IUserTokenProvider m_mostRecentUserTokenProvider;
		private ICommandProcessorRunner m_runner;
		private AuthFlowHelper m_authFlow;
		private AbstractConnectionMode.Mode m_connectionMode;

		public static Luminus Instance
		{
			get {
				lock (s_lock) {
					if (s_instance == null) {
						s_instance = new Luminus();
					}
					return s_instance;
				}
			}
		}

		public static ILogger Logger
		{
			get { return SW.Logger; }
		}

		/// <summary>
		/// Drops the shared instance (its runner stops); the next <see cref="Instance"/> is a new one
		/// that must be set up again.
		/// </summary>
		public static void Reset()
		{
			Luminus instance;
			lock (s_lock) {
				instance = s_instance;
				s_instance = null;
			}
			if (instance != null) {
				instance.Destroy();
			}
			LuminusDispatchProxy.Instance.DispatchEvent(new BrimenexInstanceWasReset());
		}

		protected Luminus()
		{
			m_userStateMgr = new UserStateMgr();
			m_gameMetricsMgr = new GameMetricsMgr();
			m_resourceMgr = new ResourceMgr();
			m_runtimeEnvMgr = new RuntimeEnvMgr();
			m_ruleManager = new RuleExecutionMgr();
			m_authFlow = new AuthFlowHelper();

			AddListener(m_userStateMgr, kManagerPriority);
			AddListener(m_gameMetricsMgr, kManagerPriority);
			AddListener(m_resourceMgr, kManagerPriority);
			AddListener(m_runtimeEnvMgr, kManagerPriority);
			AddListener(this, kOwnPriority);
			AddListener(new EventReceiver<Event>(Relay), int.MinValue);
		}

		/// <summary>
		/// Builds the components from the config: the token storages, the error handler, the cache
		/// updater, the command runner with its processor, the synchronizer and the leaderboards.
		/// </summary>
		public void Setup(IConfig _config)
		{
			m_config = _config;
			m_relayDecisionMaker = _config.RelayDecisionMaker;
			m_authStorage = _config.AuthenticationStorage;
			m_selectedAuthMethodProvider = _config.SelectedAuthMethodProvider;
			m_connectionMode = _config.InitialConnectionMode;
			if (SW.TickAgent != null) {
				SW.TickAgent.AddListener(this);
			}

			m_userTokenStorage = _config.GetCurrentUserTokenStorage(this);
			m_mostRecentUserTokenProvider = _config.GetMostRecentUserTokenProvider(this);

			AddListenerIfAny(_config.GetErrorHandler(this));
			AddListenerIfAny(_config.GetCacheUpdater(this));

			m_runner = _config.GetProcessorRunner(this);
			m_runner.SetCommandProcessor(_config.GetProcessor(this));
			_config.GetSynchronizer(this, m_runner);
			m_leaderboardsMgr = _config.GetLeaderboardsMgr(this, m_runner);
		}

		private void AddListenerIfAny(IEventReceiver _listener)
		{
			if (_listener != null) {
				AddListener(_listener);
			}
		}

		private void Destroy()
		{
			if (m_runner != null) {
				m_runner.Destroy();
			}
			DispatchEvent(new SyncDirective(SyncDirective.Type.Abort));
			if (SW.TickAgent != null) {
				SW.TickAgent.RemoveListener(this);
			}
		}

		#region Managers
		public UserStateMgr UserStateMgr { get { return m_userStateMgr; } }
		public GameMetricsMgr GameMetricsMgr { get { return m_gameMetricsMgr; } }
		public ResourceMgr ResourceMgr { get { return m_resourceMgr; } }
		public RuntimeEnvMgr RuntimeEnvMgr { get { return m_runtimeEnvMgr; } }
		public RuleExecutionMgr RuleManager { get { return m_ruleManager; } }
		public LeaderboardsMgr LeaderboardsMgr { get { return m_leaderboardsMgr; } }
		#endregion

		#region Identification
		/// <summary>
		/// The token of the current user; empty before a login.
		/// </summary>
		public string UserToken
		{
			get { return (m_userTokenStorage != null) ? m_userTokenStorage.UserToken : string.Empty; }
		}

		/// <summary>
		/// The token of the current user, or of the last user logged in on this device.
		/// </summary>
		public string UserTokenOrLastUsed
		{
			get { return (m_mostRecentUserTokenProvider != null) ? m_mostRecentUserTokenProvider.UserToken : UserToken; }
		}

		public string GameId
		{
			get { return (m_config != null) ? m_config.GameID : null; }
		}

		public string DeviceId
		{
			get { return (m_config != null) ? m_config.DeviceId : null; }
		}

		public AbstractConnectionMode.Mode ConnectionMode
		{
			get { return m_connectionMode; }
		}

		/// <summary>
		/// The last access of the user that the server reported (metric "brimenex_last_access", a UNIX
		/// timestamp), in UTC.
		/// </summary>
		public DateTime LastAccess
		{
			get { return ((long)m_gameMetricsMgr.GetMetric<int>(GameMetricsConsts.LAST_ACCESS, 0)).dateFromUNIXTimestamp(); }
		}
		#endregion

		#region Commands
		public void ExecuteCommand(BasicCommand _command)
		{
			if (m_runner == null) {
				Logger.Error("Luminus is not set up; command dropped: " + _command);
				return;
			}
			m_runner.RunCommand(_command);
		}

		/// <summary>
		/// Logs in with the auth method of highest priority that the user activated (none: as this
		/// device).
		/// </summary>
		public void Login()
		{
			m_authFlow.CurrentAuthMethod = null;
			ExecuteCommand(new BasicCommand("login", new LoginParams(m_selectedAuthMethodProvider.AuthenticationInfo, false)));
		}

		/// <summary>
		/// Logs in with the auth method; it becomes active once the server gives a token for it (a refused
		/// login leaves it inactive).
		/// </summary>
		public void LoginWithAuthMethod(AuthMethodInfo _info)
		{
			m_authFlow.CurrentAuthMethod = _info;
			ExecuteCommand(new BasicCommand("login", new LoginParams(_info, false)));
		}

		public void Logout(string _method)
		{
			m_authStorage.DeactivateMethod(_method);
		}

		/// <summary>
		/// Loads the resources, the user state with the runtime environment and the game metrics, and
		/// then dispatches StandardContentLoaded.
		/// </summary>
		public void RequestStandardUserContent()
		{
			ExecuteCommand(new BasicCommand("get_resource_list"));
			ExecuteCommand(new BasicCommand("get_game_state"));
			BasicCommand last = new BasicCommand("get_user_metrics");
			EventReceiver<CommandExecution>.ListenOnce(this,
				_ev => DispatchEvent(new StandardContentLoaded()),
				_ev => _ev.CommandStatus == CommandExecution.Status.Finished && _ev.Commands != null && _ev.Commands.Contains(last));
			ExecuteCommand(last);
		}

		/// <summary>
		/// Stops replaying the commands stored offline (the rest stays stored for later).
		/// </summary>
		public void StopSynchronization()
		{
			DispatchEvent(new SyncDirective(SyncDirective.Type.Abort));
		}
		#endregion

		#region Resources, state and environment
		public GameResource GetResource(string _resourceID)
		{
			return m_resourceMgr.GetResource(_resourceID);
		}

		public bool ResourceExists(string _resourceID)
		{
			return m_resourceMgr.HasResource(_resourceID);
		}

		public bool UserHasResource(string _resourceID)
		{
			return m_userStateMgr.HasResource(_resourceID);
		}

		public int GetResourceCount(string _resourceID)
		{
			return m_userStateMgr.GetResourceCount(_resourceID);
		}

		public string GetRuntimeEnvironmentVar(string _varID, string _fallback)
		{
			return m_runtimeEnvMgr.GetVar(_varID, _fallback);
		}
		#endregion

		#region Auth methods
		public bool IsAuthMethodActive(string _method)
		{
			return m_authStorage.MethodIsNowActive(_method);
		}

		public IEnumerable<AuthMethodInfo> GetActiveAuthMethods()
		{
			return m_authStorage.ActiveMethods;
		}

		public IEnumerable<AuthMethodInfo> GetPastAuthMethods()
		{
			return m_authStorage.PastMethods;
		}

		/// <summary>
		/// The info of the auth method while it is active, otherwise null.
		/// </summary>
		public IReadonlyAuthMethodInfo GetActiveAuthMethodInfo(string _method)
		{
			bool active;
			AuthMethodInfo info = m_authStorage.GetMethodInfo(_method, out active);
			return active ? info : null;
		}
		#endregion

		/// <summary>
		/// The last listener of the instance: the events the config chooses go on to the listeners of
		/// the proxy.
		/// </summary>
		private void Relay(Event _event)
		{
			if (m_relayDecisionMaker != null) {
				Event relayed = m_relayDecisionMaker.ShouldRelay(_event);
				if (relayed != null) {
					LuminusDispatchProxy.Instance.DispatchEvent(relayed);
				}
			}
		}

		public void notify(Event _event)
		{
			switch (_event.type) {
				case TokensReceived.EVENT_ID:
					HandleTokens((_event as TokensReceived).Tokens.ToList());
					break;
				case SelectUserToken.EVENT_ID:
					ApplyToken((_event as SelectUserToken).Token);
					break;
				case ConnectionModeChanged.EVENT_ID:
					m_connectionMode = (_event as ConnectionModeChanged).ConnectionMode;
					break;
				case Command.EVENT_ID:
					Command command = _event as Command;
					m_runner.RunCommand(command.BasicCommand, command.Priority);
					break;
				case CommandDirective.EVENT_ID:
					if ((_event as CommandDirective).DirectiveType == CommandDirective.Type.Login) {
						m_runner.RunCommand(new BasicCommand("login", new LoginParams(m_selectedAuthMethodProvider.AuthenticationInfo, false)), int.MaxValue);
					}
					break;
				case GameMetricsUpdate.EVENT_ID:
				case GameMetricModify.EVENT_ID:
				case GameMetricModifyBatch.EVENT_ID:
					DispatchEvent(new MetricsUpdated());
					break;
				case ResourcesChange.EVENT_ID:
					DispatchEvent(new ResourcesUpdated());
					break;
			}
		}

		/// <summary>
		/// One profile is applied at once; between several the game chooses (AvailableUserTokens,
		/// answered with SelectUserToken); none releases the login without a token.
		/// </summary>
		private void HandleTokens(List<Token> _tokens)
		{
			if (_tokens.Count == 1) {
				ApplyToken(_tokens[0]);
			} else if (_tokens.Count > 1) {
				DispatchEvent(new AvailableUserTokens(_tokens));
			} else {
				m_authFlow.CurrentAuthMethod = null;
				m_authFlow.CurrentToken = null;
				m_authFlow.GetDispatchTokenEventLazy(this, false).Execute();
			}
		}

		/// <summary>
		/// Makes the token the current one (UserTokenApplied), with the auth method that the login named
		/// active, and releases the waiting login (UserTokenHandled).
		/// </summary>
		private void ApplyToken(Token _token)
		{
			string previousToken = UserToken;
			if (m_authFlow.CurrentAuthMethod != null) {
				m_authStorage.ActivateMethod(m_authFlow.CurrentAuthMethod.Method, m_authFlow.CurrentAuthMethod.UUID);
				m_authFlow.CurrentAuthMethod = null;
			}
			m_authFlow.CurrentToken = _token;
			DispatchEvent(new UserTokenApplied(_token, previousToken));
			m_authFlow.GetDispatchTokenEventLazy(this, true).Execute();
		}

		public override string ToString()
		{
			return string.Format("[Luminus: UserToken={0}, ConnectionMode={1}]", UserToken, ConnectionMode);
		}
	}
}
