/*
 * Builds the offline version of a command from its BasicCommand type string, passing each one only
 * the collaborators it needs. Read commands get the cache and parser factory so they replay stored
 * server responses. Transactions and metric updates get the user state, rule and metrics providers
 * so they are computed locally. retrieve_device_id is only saved for later synchronization. Any
 * other type is logged and becomes the shared Noop.
 */
using ValleRia.Cache;
using ValleRia.Events;

using Brimenex.Core;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Servercomm;
using Brimenex.State;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline command factory.
    /// Creates various offline commands.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>Offline commands are offline compatible versions of their online counter-parts.</para>
    /// </remarks>
    public class CommandFactory : IExecutableCommandFactory
	{
		protected IEventDispatcher m_eventDispatcher;
        protected IUserStateProvider m_userStateProvider;
		protected CacheCoordinator m_cache;
		protected IServerResponseParserFactory m_parserFactory;
        protected IMetricsProvider m_gameMetricsProvider;
        protected RuleExecutionMgr m_ruleManager;

        public CommandFactory(IEventDispatcher _ed, IUserStateProvider _userStateProvider, RuleExecutionMgr _mgr, CacheCoordinator _cache, IServerResponseParserFactory _parserFactory , IMetricsProvider _gameMetricsProvider)
		{
			m_eventDispatcher = _ed;
            m_userStateProvider = _userStateProvider;
            m_ruleManager = _mgr;
			m_cache = _cache;
			m_parserFactory = _parserFactory;
            m_gameMetricsProvider = _gameMetricsProvider;
		}
		
        #region IExecutableCommandFactory Members

        /// <summary>
        /// Virtual, so a subclass can add or replace cases. The switch matches the exact,
        /// case-sensitive type string: for example, execute_transaction maps to Transaction while
        /// Execute_Transaction falls to default.
        /// </summary>
        public virtual IExecutableCommand Create(BasicCommand _cmd)
		{
			switch(_cmd.type)
			{
				case "get_resource_list":
					return new GetResourceList(_cmd, m_eventDispatcher, m_cache, m_parserFactory);
                case "get_game_state":
					return new GetUserState(_cmd, m_eventDispatcher, m_cache, m_parserFactory);
                case "get_user_metrics":
                    return new GetGameMetrics(_cmd, m_eventDispatcher, m_cache, m_parserFactory);
				case "get_leaderboard_rankings":
					return new GetLeaderboardRankings(_cmd , m_eventDispatcher);
				case "execute_transaction":
                    return new Transaction(_cmd, m_eventDispatcher, m_userStateProvider, m_ruleManager, m_gameMetricsProvider);
                case "update_user_metric":
                    return new UpdateGameMetric(_cmd, m_eventDispatcher, m_gameMetricsProvider);
                case "update_user_metrics_batch":
                    return new UpdateBatchGameMetrics(_cmd, m_eventDispatcher, m_gameMetricsProvider);
                case "retrieve_device_id":
                    return new SaveForSyncCommand(_cmd, m_eventDispatcher);
                default:
                    // An unknown type is not treated as an error here. The log is informational,
                    // and the caller gets a Noop whose Execute does nothing.
                    Luminus.Logger.Info("Command " + _cmd.type + " cannot be created by the offline factory. Passing silently.", null);
					return Noop.Instance;
            }
		}

        #endregion
    }//class
}//namespace
