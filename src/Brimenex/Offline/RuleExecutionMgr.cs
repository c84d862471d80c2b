/*
 * Runs a transaction offline by looking up the executor registered for its rule name and handing
 * it the current state, the diff state and, optionally, the metrics. The outcome is logged and
 * wrapped with the parameters and, once an executor has run, the states and metrics it was given.
 * Missing parameters end in FAIL and an unregistered rule in NOT_SUPPORTED_OFFLINE, both before
 * any executor sees the state.
 */
namespace Brimenex.Offline
{
    using System.Collections.Generic;
    using Brimenex.Core;
    using Brimenex.Offline.Transactions;
    using Brimenex.Transactions;
    using Brimenex.Commands;
    using Brimenex.State;
    using Brimenex.GameMetrics;
    using Brimenex.Servercomm;

    public class RuleExecutionMgr
    {
        /// <summary>
        /// Maps each rule name to at most one executor.
        /// </summary>
        private Dictionary<string, AbstractRuleExecutor> m_executors;

        public RuleExecutionMgr()
        {
            m_executors = new Dictionary<string, AbstractRuleExecutor>();
        }

        public void RegisterExecutor(string _rule, AbstractRuleExecutor _helper)
        {
            // Uses the indexer, so registering a rule again replaces the earlier executor instead
            // of throwing.
            m_executors[_rule] = _helper;
        }

        private AbstractRuleExecutor GetExecutorForRule(string _rule)
        {
            AbstractRuleExecutor result;
            if (!m_executors.TryGetValue(_rule, out result))
            {
                return null;
            }

            return result;
        }

        public TransactionResults ExecuteTransaction(
            TransactionParams _params,
            UserState _currentState,
            BasicState _diffState)
        {
            // Runs without metrics, so the executor receives a null container.
            return ExecuteTransaction(_params, _currentState, _diffState, null);
        }

        private TransactionResults CreateFailResult(TransactionParams _params)
        {
            // Uses the short TransactionResults form, with no states or metrics, an empty message
            // and no directive.
            return new TransactionResults(
                new RuleExecutionResult(
                    false,
                    ServerResponseStatus.FAIL,
                    string.Empty,
                    RuleExecutionResult.AdditionalDirective.DIR_NONE),
                _params);
        }

        public TransactionResults ExecuteTransaction(
            TransactionParams _params,
            UserState _currentState,
            BasicState _diffState,
            MetricsContainer _metrics)
        {
            if (_params == null)
            {
                Luminus.Logger.Error("No parameters found for rule. Rule cannot be executed.");
                // _params is null here, so the fail result carries null parameters.
                return CreateFailResult(_params);
            }

            // _params.rule must not be null, because Dictionary.TryGetValue throws on a null key.
            AbstractRuleExecutor executor = GetExecutorForRule(_params.rule);

            if (executor == null)
            {
                Luminus.Logger.Info("No executor found for rule '" + _params.rule + "'");

                // A status separate from FAIL, so a rule with no offline executor can be told
                // apart from one that ran and failed.
                return new TransactionResults(
                    new RuleExecutionResult(
                        false,
                        ServerResponseStatus.NOT_SUPPORTED_OFFLINE,
                        string.Empty,
                        RuleExecutionResult.AdditionalDirective.DIR_NONE),
                    _params);
            }

            RuleExecutionResult result = executor.ExecuteTransaction(_params, _currentState, _diffState, _metrics);
            if (!result.success)
            {
                Luminus.Logger.Error("Rule '" + _params.rule + "' failed offline with message: " + result.message + ", params: " + _params);
            }
            else
            {
                Luminus.Logger.Info("<color=#0908fe>Rule <color=#fa1212>'" + _params.rule + "'</color> successfully executed offline, selectedState: <color=#ffffff>" + _currentState + "</color>, diffState: <color=#ffffff>" + _diffState + "</color></color>");
            }

            // Built for both outcomes, so a failed rule still returns the same state and metrics
            // objects that the executor was given.
            return new TransactionResults(result, _params, _currentState, _diffState, _metrics);
        }
    }
}
