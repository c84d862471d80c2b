/*
 * Merges recipe containers into one and exposes typed getters over it. Each Add composes the new
 * container over the current one, so for a key defined twice the later recipe wins. Getters look
 * up a fixed key, check the result's type, and pass an event dispatcher (and sometimes a command
 * runner) as parameters to the creators. Because the container caches a creator's first result, an
 * object is built once and shared by every later getter call.
 */
using System;
using System.Collections.Generic;
using Brimenex.Authentication;
using Brimenex.ConnectionMode;
using Brimenex.Commands;
using Brimenex.DeviceInfo;
using Brimenex.Servercomm;
using Brimenex.Errors.Handlers;
using Brimenex.Synchronization;
using Brimenex.Events;
using Brimenex.Offline;
using Brimenex.Offline.CacheUpdaters;
using ValleRia.Cache;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using Brimenex.Leaderboards;
using Brimenex.Commands.Parsing;
using Brimenex.Servercomm.Json;
using Brimenex.State;
using Brimenex.Offline.Transactions;
using Brimenex.Content.Core.Rules;
using Brimenex.GameMetrics;
using Brimenex.Resources;

namespace Brimenex.Core.Config
{
	public class ComposableConfig : IConfig
	{
		/// <summary>
		/// Lookups go by these string values, so a recipe must register under the same strings for
		/// the getters below to find its entries.
		/// </summary>
		public const string PlatformIdKey = "platform_id";
		public const string GameIdKey = "game_id";
		public const string DeviceIdKey = "device_id";
		
		public const string WritablePathKey = "writable_path";
		public const string PersistentStorageKey = "persistent_storage";
		
		public const string RelayDecisionMakerKey = "relay_decision_maker";
		public const string AuthenticationProvidersKey = "authentication_providers";
		
		public const string ProcessorRunnerKey = "processor_runner";
		public const string ProcessorKey = "processor";
		public const string InitialConnectionModeKey = "initial_connection_mode";
		
		public const string ErrorHandlerKey = "error_handler";
		public const string CacheUpdaterKey = "cache_updater";
		public const string SynchronizerKey = "synchronizer";
		public const string LeaderboardsKey = "leaderboards";
		
		public const string AuthStorageKey = "auth_storage";
		public const string SelectedAuthProviderKey = "selected_auth_provider";
		public const string CurrentUserTokenKey = "core_user_token";
		public const string MostRecentUserTokenKey = "dependable_user_token";

		/// <summary>
		/// Stays null until the first Add; every getter needs at least one Add beforehand.
		/// </summary>
		private IComposableConfigContainer m_container;

		public ComposableConfig() 
		{
			m_container = null;
		}
		
		/// <summary>
		/// A recipe contributes only its container; adding it takes the same path as adding a
		/// container directly.
		/// </summary>
		public ComposableConfig Add(IConfigRecipe _recipe)
		{
			return Add(_recipe.ConfigContainer);
		}
		
		public ComposableConfig Add(IComposableConfigContainer _container)
		{
			// The first container is kept as is; later ones are composed into a new container with
			// the argument's entries overriding, e.g. adding recipes A then B that both define
			// "cache" leaves B's creator.
			if (m_container == null) {
				m_container = _container;
			} else {
				m_container = m_container.Compose(_container);
			}
			
			return this;
		}
		
		protected T GetFromContainer<T>(string _key)
		{
			return this.GetFromContainer<T>(_key, ConfigParameters.Empty);
		}
		
		protected T GetFromContainer<T>(string _key, ConfigParameters _parameters)
		{
			// With a ComposableConfigContainer an unknown key throws KeyNotFoundException here
			// rather than yielding default; only a stored null becomes default(T), and any other
			// type mismatch throws.
			object obj = m_container[_key, _parameters];
			if (obj == null) {
				return default(T);
			} else if (obj is T) {
				return (T)obj;
			} else {
				throw new Exception("Config should return type "  + typeof(T) + "for key " + _key);
			}
		}
		
		public string PlatformID
		{
			get {
				return GetFromContainer<string>(PlatformIdKey);
			}
		}
		
		public string GameID
		{
			get {
				return GetFromContainer<string>(GameIdKey);
			}
		}
		
		public string DeviceId
		{
			get {
				return GetFromContainer<string>(DeviceIdKey);
			}
		}
		
		public string WritablePath
		{
			get {
				return GetFromContainer<string>(WritablePathKey);
			}
		}
		
		public AbstractConnectionMode.Mode InitialConnectionMode
		{
			get {
				// ConnectionModeRecipe stores a plain Mode value under this key; a stored null
				// would come back as the enum's default value.
				return this.GetFromContainer<AbstractConnectionMode.Mode>(InitialConnectionModeKey);
			}
		}
		
		public IPersistentStorage PersistentStorage
		{
			get {
				return this.GetFromContainer<IPersistentStorage>(PersistentStorageKey);
			}
		}

		public IAuthStorage AuthenticationStorage
		{
			get {
				return this.GetFromContainer<IAuthStorage>(AuthStorageKey);
			}
		}
		
		public ISelectedAuthMethodProvider SelectedAuthMethodProvider
		{
			get {
				return this.GetFromContainer<ISelectedAuthMethodProvider>(SelectedAuthProviderKey);
			}
		}
	
		public LuminusCoreTokenStorage GetCurrentUserTokenStorage(IEventDispatcher _ed) 
		{
			// The dispatcher matters only on the first lookup of the key, since the container
			// caches that result; later calls with another dispatcher get the same object.
			return GetFromContainer<LuminusCoreTokenStorage>(CurrentUserTokenKey, new ConfigParameters(_ed));
		}	
			
		public IUserTokenProvider GetMostRecentUserTokenProvider(IEventDispatcher _ed) 
		{
			return GetFromContainer<IUserTokenProvider>(MostRecentUserTokenKey, new ConfigParameters(_ed));
		}	

		public IRelayDecisionMaker RelayDecisionMaker
		{
			get {
				return this.GetFromContainer<IRelayDecisionMaker>(RelayDecisionMakerKey);
			}
		}

		public ICommandProcessorRunner GetProcessorRunner(IEventDispatcher _ed)
		{
			return GetFromContainer<ICommandProcessorRunner>(ProcessorRunnerKey, new ConfigParameters(_ed));
		}
		
		public ICommandProcessor GetProcessor(IEventDispatcher _ed)
		{
			return GetFromContainer<ICommandProcessor>(ProcessorKey, new ConfigParameters(_ed));
		}
		
		public BaseHandler GetErrorHandler(IEventDispatcher _ed)
		{
			return GetFromContainer<BaseHandler>(ErrorHandlerKey, new ConfigParameters(_ed));
		}
	
		public CacheUpdater GetCacheUpdater(IEventDispatcher _ed)
		{
			return GetFromContainer<CacheUpdater>(CacheUpdaterKey, new ConfigParameters(_ed));
		}
		
		public Synchronizer GetSynchronizer(IEventDispatcher _ed, ICommandProcessorRunner _luminusRunner)
		{
			// The runner is passed as a second parameter for the synchronizer's creator to use.
			return GetFromContainer<Synchronizer>(SynchronizerKey, new ConfigParameters(_ed, _luminusRunner));
		}
		
		public LeaderboardsMgr GetLeaderboardsMgr(IEventDispatcher _ed, ICommandProcessorRunner _luminusRunner)
		{
			return GetFromContainer<LeaderboardsMgr>(LeaderboardsKey, new ConfigParameters(_ed, _luminusRunner));
		}
		
		protected IDictionary<string, AbstractRuleExecutor> GetCoreRules()
		{
			// Reads the resource and runtime managers from the Luminus singleton at call time;
			// both rules share one MetricModifyHelper.
			ResourceMgr resourceMgr = Luminus.Instance.ResourceMgr;
			RuntimeEnvMgr runtimeEnv = Luminus.Instance.RuntimeEnvMgr;
			MetricModifyHelper modifyHelper = new MetricModifyHelper();
			return new Dictionary<string, AbstractRuleExecutor>{
				{"buy", new BuyRule(resourceMgr, runtimeEnv, modifyHelper)},
				{"collect", new CollectRule(resourceMgr, runtimeEnv, modifyHelper)},
			};
		}
	}
}
