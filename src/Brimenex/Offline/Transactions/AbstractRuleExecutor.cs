/*
 * Base for offline rule executors. It holds the rule names an executor serves and the resource,
 * runtime-environment and metric helpers it needs, while subclasses supply the rule logic in
 * ExecuteTransaction. ModifyMetric packs an action, a metric ID and value text into a
 * MetricModificationData for the helper. Fail and OK build results through RuleUtils.
 */
namespace Brimenex.Offline.Transactions
{
    using System.Collections.Generic;
    using Brimenex.State;
    using Brimenex.Resources;
    using Brimenex.GameMetrics;
    using Brimenex.Commands;
    using Brimenex.Transactions;

    public abstract class AbstractRuleExecutor
    {
        private List<string> m_associatedRules;
        private IResourceMgr m_resourceMgr;
        private IRuntimeEnvMgr m_runtimeVars;
        private MetricModifyHelper m_metricHelper;

        public AbstractRuleExecutor(List<string> _associatedRules,
            IResourceMgr _resourceMgr,
            IRuntimeEnvMgr _runtimeVars,
            MetricModifyHelper _metricHelper)
        {
            m_associatedRules = _associatedRules;
            m_resourceMgr = _resourceMgr;
            m_runtimeVars = _runtimeVars;
            m_metricHelper = _metricHelper;
        }

        /// <summary>
        /// An exact, case-sensitive match against the list.
        /// </summary>
        public bool HasAssociatedRule(string _ruleName)
        {
            return m_associatedRules.Contains(_ruleName);
        }

        public List<string> GetAssociatedRules()
        {
            // Returns a copy, so callers cannot change which rules this executor serves.
            return new List<string>(m_associatedRules);
        }

        protected IResourceMgr GetResourceMgr()
        {
            return m_resourceMgr;
        }

        protected IRuntimeEnvMgr GetRuntimeEnvironment()
        {
            return m_runtimeVars;
        }

        /// <summary>
        /// Virtual so a subclass can supply another helper; ModifyMetric reaches the helper through
        /// this method, not through the field.
        /// </summary>
        protected virtual MetricModifyHelper GetMetricsModificationHelper()
        {
            return m_metricHelper;
        }

        protected void ModifyMetric(
            MetricsContainer _container,
            MetricModifyAction _action,
            string _metric,
            string _value)
        {
            GetMetricsModificationHelper().ModifyMetrics(
                _container,
                new MetricModificationData(_action, _metric, _value));
        }

        /// <summary>
        /// Implementations must accept a null _metrics, because the three-argument overload passes
        /// null.
        /// </summary>
        public abstract RuleExecutionResult ExecuteTransaction(
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState,
            MetricsContainer _metrics);

        protected RuleExecutionResult Fail(string _msg)
        {
            return RuleUtils.Fail(_msg);
        }

        protected RuleExecutionResult OK(string _msg = "")
        {
            return RuleUtils.OK(_msg);
        }

        public RuleExecutionResult ExecuteTransaction(
            TransactionParams _params,
            IResourceCollection _selectedState,
            IResourceCollection _diffState)
        {
            return ExecuteTransaction(_params, _selectedState, _diffState, null);
        }
    }
}
