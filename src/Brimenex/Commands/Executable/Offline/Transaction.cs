	using ValleRia.Events;

using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.State;
using Brimenex.Transactions;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline transaction command.
    /// Verifies rules, checks preconditions and executes transactions.
    /// It always uses the latest user state.
    /// This is one of the most complex offline commands.
    /// </summary>
    /// <remarks>Offline command.</remarks>
    public class Transaction : BasicExecutableCommand
    {
        protected IUserStateProvider m_userStateProvider;
        protected IMetricsProvider m_metricsProvider;
        protected RuleExecutionMgr m_ruleManager;

        public Transaction(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IUserStateProvider _userStateProvider, RuleExecutionMgr _ruleManager, IMetricsProvider _metricsProvider)
            : base(_cmd , _eventDispatcher)
        {
            m_userStateProvider = _userStateProvider;
            m_metricsProvider = _metricsProvider;
            m_ruleManager = _ruleManager;
        }

        /// <summary>
        /// Excutes the transaction. If it succeeds, notifies the event dispatcher.
        /// </summary>
        public override void Execute()
        {
            MetricsContainer currentMetrics = m_metricsProvider != null ? m_metricsProvider.Metrics : null;
            // Runs against the latest user state, so offline transactions chain on the results of
            // earlier ones.
            TransactionResults results = m_ruleManager.ExecuteTransaction((TransactionParams)m_basicCommand.parameters , m_userStateProvider.GetUserState() , new UserState() , currentMetrics);

            GameMetricsUpdate stateUpdate = null;
            UserStateChange diffStateUpdate = null;

            if (results.Success)
            {
                // Metrics are optional in results; the metrics update is skipped when the
                // transaction changed none.
                if (results.Metrics != null)
                {
                    stateUpdate = new GameMetricsUpdate(results.Metrics);
                    m_eventDispatcher.DispatchEvent(stateUpdate);
                }
                diffStateUpdate = new UserStateChange(results.UserState, results.DiffState);
                m_eventDispatcher.DispatchEvent(diffStateUpdate);

                // Only successful transactions are stored for sync, so failed ones are never
                // replayed online.
                SaveForSynchronization();
            }

            // Always sent, even on failure, with null updates, so every caller gets a completion.
            m_eventDispatcher.DispatchEvent(new TransactionComplete(diffStateUpdate , stateUpdate , results));
        }
    }//class
}//namespace
