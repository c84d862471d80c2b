/*
 * Executes the rewarded ad rule by checking the request and then handing the whole transaction to
 * a CollectRule. The request must name exactly one resource, and that resource must be registered
 * with the resource manager; otherwise a FAIL result is returned before any state changes. The
 * CollectRule result is logged and returned unchanged, whether or not it succeeded.
 */
using System.Collections.Generic;
using Brimenex.Offline.Transactions;
using Brimenex.Resources;
using Brimenex.State;
using Brimenex.GameMetrics;
using Brimenex.Transactions;
using Brimenex.Commands;
using Brimenex.Servercomm;
using Brimenex.Content.Core.Rules;
using ValleRia.Core;

namespace ZENLALIA.Content
{
    public class ZENLALIAWatchRewawrdedVideoRule : AbstractRuleExecutor
    {
        /// <summary>
        /// Registers only for RULE_REWARDED_AD.
        /// </summary>
        public ZENLALIAWatchRewawrdedVideoRule(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
            : base(new List<string>() { ZENLALIARuleConsts.RULE_REWARDED_AD }, _resourceMgr, _runtimeVars, _metricModHelper)
        {
        }
        public override RuleExecutionResult ExecuteTransaction(TransactionParams _params, IResourceCollection _selectedState, IResourceCollection _diffState, MetricsContainer _metrics)
        {
            List<string> resourceList = _params.resourceList;
            if (resourceList.Count != 1)
            {
                // Zero resources or several resources fail with an explanatory message.
                return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Invalid number of resource in resource list, in rewarded_ad. There must be exactly one resource", RuleExecutionResult.AdditionalDirective.DIR_NONE);
            }
            GameResource resourceID = this.GetResourceMgr().GetResource(resourceList[0]);
            if (resourceID == null)
            {
                // An unknown resource logs a warning and fails with an empty message.
                SW.Logger.Warning("There is no registered resource by the name " + resourceList[0], null);
                return new RuleExecutionResult(false, ServerResponseStatus.FAIL, string.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE);
            }
            // The new CollectRule shares this rule's resource manager, runtime environment and
            // metric helper, and receives the same params and both states.
            CollectRule collectRule = new CollectRule(base.GetResourceMgr(), base.GetRuntimeEnvironment(), base.GetMetricsModificationHelper());
            var collectResrcResult = collectRule.ExecuteTransaction(_params, _selectedState, _diffState, _metrics);

            SW.Logger.Info(" --------------------- WatchRewardedVideo success: " + collectResrcResult.success + ", " + collectResrcResult.message, null);
            return collectResrcResult;
        }
    }
}
