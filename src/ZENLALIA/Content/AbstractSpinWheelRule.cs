/*
 * Supplies the offline behaviour for the wheel rules. The constructor registers the one rule name
 * it is given and keeps it for the message. ExecuteTransaction ignores its parameters and never
 * touches either state collection or the metrics. It always returns a failed result with FAIL
 * status that names the rule.
 */
using Brimenex.Resources;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.State;
using Brimenex.Transactions;
using Brimenex.Offline.Transactions;

using Brimenex.Servercomm;
using System.Collections.Generic;

namespace ZENLALIA.Content
{
    // Base for spin wheel rules, which only work when executed online
    public abstract class AbstractSpinWheelRule : AbstractRuleExecutor
    {
        public AbstractSpinWheelRule(string _name, IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
            : base(new List<string> { _name }, _resourceMgr, _runtimeVars, _metricModHelper)
        {
            m_name = _name;
        }

        public override RuleExecutionResult ExecuteTransaction(TransactionParams _params, IResourceCollection _selectedState, IResourceCollection _diffState, MetricsContainer _metrics)
        {
            // Neither _selectedState nor _diffState is changed, so a rejected wheel request leaves
            // offline state exactly as it was.
            return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Rule " + m_name + " does stuff only when executed online.", RuleExecutionResult.AdditionalDirective.DIR_NONE);
        }

        private readonly string m_name;
    }
}
