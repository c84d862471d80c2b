/*
 * Configuration contract that supplies platform, game and device identifiers, the writable path,
 * storage and auth helpers, and the initial connection mode, plus factory methods that build
 * services from an event dispatcher.
 */
using ValleRia.Events;
using ValleRia.PersistentStorage;
using Brimenex.Authentication;
using Brimenex.Commands;
using Brimenex.ConnectionMode;
using Brimenex.Errors.Handlers;
using Brimenex.Events;
using Brimenex.Leaderboards;
using Brimenex.Offline.CacheUpdaters;
using Brimenex.Synchronization;

namespace Brimenex.Core {
	public interface IConfig {
		string PlatformID { get; }
		string GameID { get; }
		string WritablePath { get; }
		string DeviceId { get; }

		IPersistentStorage PersistentStorage { get; }
		IRelayDecisionMaker RelayDecisionMaker { get; }
		IAuthStorage AuthenticationStorage { get; }
		ISelectedAuthMethodProvider SelectedAuthMethodProvider { get; }
		AbstractConnectionMode.Mode InitialConnectionMode { get; }

		/// <summary>
		/// Returns token storage for the current user; the next method returns a provider for the
		/// most recent user's token.
		/// </summary>
		LuminusCoreTokenStorage GetCurrentUserTokenStorage(IEventDispatcher _ed);
		IUserTokenProvider GetMostRecentUserTokenProvider(IEventDispatcher _ed);
		ICommandProcessorRunner GetProcessorRunner(IEventDispatcher _ed);
		ICommandProcessor GetProcessor(IEventDispatcher _ed);
		BaseHandler GetErrorHandler(IEventDispatcher _ed);
		CacheUpdater GetCacheUpdater(IEventDispatcher _ed);
		/// <summary>
		/// The synchronizer and the leaderboards manager also take a command processor runner, so a
		/// runner must exist before either is built.
		/// </summary>
		Synchronizer GetSynchronizer(IEventDispatcher _ed, ICommandProcessorRunner _luminusRunner);
		LeaderboardsMgr GetLeaderboardsMgr(IEventDispatcher _ed, ICommandProcessorRunner _luminusRunner);
	}
}
