/*
 * Publishes a rule execution manager under "rule_execution_mgr" after registering a dictionary of
 * rule executors with it by name.
 */
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Offline.Transactions;
using Brimenex.State;
using ValleRia.Events;
using System.Collections.Generic;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the executor of game logic in offline mode.
	/// </summary>
	public class RuleExecutionMgrRecipe : AbstractConfigRecipe
	{
		public const string RuleExecutionMgrKey = "rule_execution_mgr";

		/// <summary>
		/// Both shorter constructors read Luminus.Instance.RuleManager when the recipe is built,
		/// not when the key is resolved.
		/// </summary>
		public RuleExecutionMgrRecipe () : this (Luminus.Instance.RuleManager, new Dictionary<string, AbstractRuleExecutor> ())
		{
		}

		public RuleExecutionMgrRecipe (IDictionary<string, AbstractRuleExecutor> _rules) : this (Luminus.Instance.RuleManager, _rules)
		{
		}

		public RuleExecutionMgrRecipe (RuleExecutionMgr _ruleManager, IDictionary<string, AbstractRuleExecutor> _rules)
		{
			// Registration happens on every resolution of the key. Resolving it twice repeats each
			// RegisterExecutor call on the same manager, while an empty dictionary returns the
			// manager unchanged.
			m_container[RuleExecutionMgrKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				foreach (var rule in _rules)
					_ruleManager.RegisterExecutor (rule.Key, rule.Value);

				return _ruleManager;
			});
		}
	}
}
