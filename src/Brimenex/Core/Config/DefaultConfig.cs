/*
 * Builds the default component set for a Luminus setup. The constructor creates a private
 * container, then adds recipes in three groups: top-level components, command factories and
 * supporting components. Each recipe stores creators under string keys, and other creators look
 * those keys up only when they run. After the defaults, a virtual hook lets a subclass fill the
 * private container, and the config then adds itself as the last recipe. Static properties build
 * fresh lists of connection checkers and error handlers for the connection-mode and error-handler
 * recipes.
 */
using ValleRia.PersistentStorage;
using ValleRia.Application;
using System.Collections.Generic;
using Brimenex.DeviceInfo;
using Brimenex.Commands.Executable.Online;
using Brimenex.Commands.Executable.Offline;
using Brimenex.Commands;
using Brimenex.Commands.Parsing;
using Brimenex.ConnectionMode;
using Brimenex.Errors.Handlers;
using Brimenex.Events;
using Brimenex.Leaderboards;
using Brimenex.Servercomm;
using System;
using Brimenex.Servercomm.Json;
using Brimenex.Servercomm.Serialization;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Default configuration of <c>Luminus</c> instance.
	/// </summary>
	/// The default configuration sets up everything necessary to have client-server communication working. 
	/// Utilizing this class you tell Luminus to use default implementations for everything including 
	/// parsers, http connections, serialization etc. This might be handy if you are planning to make 
	/// changes of only few components. 
	/// 
	/// Optionally you can disable default components which you do not require just by adding a 
	/// <see cref="NullRecipe"/> with their keys.
	/// 
	/// \see ComposableConfig
	/// \see IPersistentStorage
	public class DefaultConfig : ComposableConfig, IConfigRecipe
	{
		/// <summary>
		/// Filled only through AddExtra and exposed by ConfigContainer. It is created first in the
		/// constructor so the hook never receives null.
		/// </summary>
		ComposableConfigContainer m_container;

		public DefaultConfig (string _serverUrl,
		                      string _game,
		                      string _platform,
		                      string _writablePath,
		                      IPersistentStorage _persistentStorage,
		                      IHistoricalVersionProvider _versionProvider,
		                      IList<string> _authsByPriority,
		                      ILuminusDeviceInfoProvider _deviceInfo,
		                      ConnectionMode.AbstractConnectionMode.Mode _initialConnMode,
		                      LeaderboardsConfig _leaderboardsConfig)
		{
			m_container = new ComposableConfigContainer ();
			// Creators look up their dependencies by key only when they run, so a recipe added
			// here may name keys that a later Add call supplies.
			AddTopLevelComponents (_game,
			                       _platform,
			                       _writablePath,
			                       _persistentStorage,
			                       _authsByPriority);
			AddCommandFactories ();
			AddSupportingComponents (_writablePath,
			                         _serverUrl,
			                         _versionProvider,
			                         _deviceInfo,
			                         _initialConnMode,
			                         _leaderboardsConfig,
			                         _persistentStorage);
			// This runs inside the DefaultConfig constructor, before any subclass constructor
			// body, so an override sees subclass fields at their default values. Whatever it puts
			// in the container reaches the config through Add(this) on the next line.
			AddExtra (m_container);
			// Added after every default recipe, so the container filled by AddExtra is the last
			// recipe this config receives.
			Add (this);
		}

		/// <summary>
		/// Empty by default. The argument is always m_container, the same object that
		/// ConfigContainer returns.
		/// </summary>
		protected virtual void AddExtra (ComposableConfigContainer _container)
		{
		}

		public IComposableConfigContainer ConfigContainer {
			get {
				return m_container;
			}
		}

		public void AddTopLevelComponents (string _game,
		                                   string _platform,
		                                   string _writablePath,
		                                   IPersistentStorage _storage,
		                                   IList<string> _authsByPriority)
		{
			// PlatformGamePathRecipe takes the platform before the game, the reverse of this
			// method's parameters. Passing them in this method's order would store the game id as
			// platform_id.
			Add (new PlatformGamePathRecipe (_platform, _game, _writablePath));
			Add (new PersistentStorageRecipe (_storage));
			Add (new TokenStorageRecipe (_writablePath));
			Add (new DeviceIdRecipe ());
			// These event ids are passed as they are to an AsIsRelayDecisionMaker through
			// RelayDecisionMakerRecipe. An event kind must appear in this list to be among the ids
			// that decider is given.
			Add (new RelayDecisionMakerRecipe (
				new List<string> () { 
					"UserStateChange",
					"TransactionComplete",
					"GameMetricModify",
					"GameMetricModifyBatch",
					"Sync",
					"ConnectionModeChanged",
					"FileListReceived",
					"UploadProgress",
					"UserTokenApplied",
					"DeviceIDRetrieved",
					"StandardContentLoaded",
					"AvailableUserTokens",
					"ResourcesUpdated"
				}
			));
			Add (new AuthenticationRecipe (_writablePath, _authsByPriority));

			Add (new ProcessorRunnerRecipe ());

			Add (new CommandProcessorRecipe ("connection_based_command_factory"));

			Add (new ErrorHandlerRecipe (DefaultErrorHandlers));

			Add (new CacheUpdaterRecipe ());

			Add (new SynchronizerRecipe ());

		}

		public void AddCommandFactories ()
		{
			Add (new OnlineCommandFactoryRecipe ());
			Add (new OfflineCommandFactoryRecipe ());
			Add (new ConnectionBasedCommandFactoryRecipe ());
		}

		public void AddSupportingComponents (string _path,
		                                     string _serverUrl,
		                                     IHistoricalVersionProvider _versionProvider,
		                                     ILuminusDeviceInfoProvider _deviceInfo,
		                                     ConnectionMode.AbstractConnectionMode.Mode _initialConnMode,
		                                     LeaderboardsConfig _leaderboardsConfig,
		                                     IPersistentStorage _persistentStorage)
		{
			Add (new CacheRecipe (_path, _versionProvider));
			// The server URL is passed together with a fixed eight-second TimeSpan. This method
			// takes no parameter for that value, so changing it means editing this call.
			Add (new HttpRequestFactoryRecipe (_serverUrl, TimeSpan.FromSeconds (8)));
			Add (new DeviceInfoRecipe (_deviceInfo));
			Add (new UserStateProviderRecipe ());
			// RuleExecutionMgrRecipe, given only rules, binds them to Luminus.Instance.RuleManager
			// when the recipe is built. The rules are registered when the key is resolved.
			Add (new RuleExecutionMgrRecipe (GetCoreRules ()));
			Add (new ContextParserRecipe ());
			Add (new ServerResponseParserRecipe ());
			Add (new MetricsProviderRecipe ());
			Add (new SerializerRecipe ());
			Add (new RuntimeEnvironmentRecipe ());
			Add (new IdentificationInfoProviderRecipe ());
			Add (new ResourceMgrRecipe ());
			Add (new CommandParserRecipe ());
			Add (new CommandProcessorRecipe ("synchronizer_processor", "online_command_factory"));
			// The initial mode comes from the caller. The checkers come from
			// DefaultConnectionModeCheckers, which builds new ones on each read.
			Add (new ConnectionModeRecipe (_initialConnMode, DefaultConnectionModeCheckers));
			Add (new LeaderboardsRecipe (_leaderboardsConfig, _persistentStorage));
		}

		/// <summary>
		/// Each get builds a new list of new checker objects, so no two callers share ErrorCounter
		/// state. The six counters each watch one ServerResponseStatus with an integer of 3 or 1,
		/// and the last three of them also take a TimeSpan. The final entry reacts to Sync events:
		/// its predicate rejects null and matches only SyncType Failure, with a fifteen-second
		/// TimeSpan.
		/// </summary>
		public static IList<IConnectionAvailability> DefaultConnectionModeCheckers {
			get {
				return new List<IConnectionAvailability> () {
					new ErrorCounter (3, ServerResponseStatus.INVALID_USER_ID),
					new ErrorCounter (3, ServerResponseStatus.INVALID_DEVICE_ID),
					new ErrorCounter (3, ServerResponseStatus.INVALID_REQUEST),
					new ErrorCounter (3, ServerResponseStatus.NOT_RESOLVED, TimeSpan.FromMinutes (1)),
					new ErrorCounter (1, ServerResponseStatus.SERVER_ERROR, TimeSpan.FromMinutes (1)),
					new ErrorCounter (1, ServerResponseStatus.NO_CONNECTION, TimeSpan.FromSeconds (30)),
					new EventConnectionAvailability<Sync> (
						_ev => _ev != null && _ev.SyncType == Sync.Type.Failure, TimeSpan.FromSeconds (15)),
				};
			}
		}

		/// <summary>
		/// Also rebuilt on each get. The nine handlers map statuses as follows: RegisterRepeat for
		/// the invalid user and device ids, Repeat for NOT_RESOLVED and NO_CONNECTION, and Noop for
		/// the other five. A status missing from this list gets no handler from it.
		/// </summary>
		public static List<BaseHandler> DefaultErrorHandlers {
			get {
				return new List<BaseHandler> () {
					new RegisterRepeat (ServerResponseStatus.INVALID_USER_ID),
					new RegisterRepeat (ServerResponseStatus.INVALID_DEVICE_ID),
					new Repeat (ServerResponseStatus.NOT_RESOLVED),
					new Repeat (ServerResponseStatus.NO_CONNECTION),
					new Noop (ServerResponseStatus.INVALID_REQUEST),
					new Noop (ServerResponseStatus.INVALID_GAME_ID),
					new Noop (ServerResponseStatus.SERVER_ERROR),
					new Noop (ServerResponseStatus.GO_OFFLINE),
					new Noop (ServerResponseStatus.FAIL),
				};
			}
		}

	}
}
