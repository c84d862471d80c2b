using Brimenex.Resources;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.State;
using Brimenex.Transactions;
using Brimenex.Offline.Transactions;

using Brimenex.Servercomm;
using System.Collections.Generic;

using ValleRia.Core; // SW:Logger

namespace ZENLALIA.Content
{
	// "play_game"
	// Records logging events for plays of individual mini-games.
	public class ZENLALIAPlayGameRule : AbstractRuleExecutor
	{
		/// <summary>
		/// Each valid play adds 1 both to this overall counter and to a counter for the mini-game,
		/// built from the suffix below.
		/// </summary>
		public const string kMetrics_total_plays 	= "total_plays";			// aggregated amount of played mini games

		public const string kMetricsSuffix_total_plays = "_total_plays";

        public ZENLALIAPlayGameRule(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars, MetricModifyHelper _metricModHelper)
			: base(new List<string> { "play_game" }, _resourceMgr, _runtimeVars, _metricModHelper)
        {
        }
		
		public override RuleExecutionResult ExecuteTransaction(TransactionParams _params, IResourceCollection _selectedState, IResourceCollection _diffState, MetricsContainer _metrics)
		{
			SW.Logger.Info("play_game rule: miniGame=" + _params.GetParam("mini_game", string.Empty), null);

			// A null default is used so that a missing name and an empty name are both rejected
			// before any metric changes.
			string miniGame = _params.GetParam("mini_game", null);
			if (string.IsNullOrEmpty(miniGame)) 
			{
				return new RuleExecutionResult(false, ServerResponseStatus.FAIL, "Empty rule param mini_game", RuleExecutionResult.AdditionalDirective.DIR_NONE);
			}
			ModifyMetric(_metrics, MetricModifyAction.ADD, kMetrics_total_plays, 1.ToString());
			// Example: with mini_game "memory" the second counter is "memory_total_plays", the name
			// followed by the "_total_plays" suffix; both counters go up by "1".
			ModifyMetric(_metrics, MetricModifyAction.ADD, ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}" + kMetricsSuffix_total_plays, miniGame), 1.ToString());

			return new RuleExecutionResult(true, ServerResponseStatus.OK, string.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE);
		}
    }
}
