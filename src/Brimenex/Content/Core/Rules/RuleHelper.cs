/*
 * Each helper builds a BasicCommand and hands it to Luminus.Instance.ExecuteCommand; "buy" and
 * "collect" are the same rule names that BuyRule and CollectRule pass to their base constructor.
 */
using System.Collections.Generic;
using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.GameMetrics;

namespace Brimenex.Content.Core.Rules
{
    /// <summary>
    /// Shortcuts that wrap rule runs and metric updates as commands sent through Luminus.
    /// </summary>
    public static class RuleHelper
    {

        /// <summary>
        /// Sends a "buy" transaction for one resource with empty game parameters.
        /// </summary>
        public static void UnlockResource(string _resource)
        {
            ExecuteRule(
                "buy",
                new List<string>()
                    {
                        _resource
                    },
                new Dictionary<string, string>()
            );
        }

        /// <summary>
        /// Same as UnlockResource, but with the "collect" rule name.
        /// </summary>
        public static void CollectResource(string _resource)
        {
            ExecuteRule(
                "collect",
                new List<string>()
                {
                    _resource
                },
                new Dictionary<string, string>()
            );
        }

        /// <summary>
        /// Sends an "update_user_metric" command that carries the action, key and value exactly as
        /// given; the value is a string, as in the rules' own metric updates.
        /// </summary>
        public static void UpdateMetric(MetricModifyAction _action, string _key, string _value)
        {
            Luminus.Instance.ExecuteCommand(
                new BasicCommand("update_user_metric",
                    new MetricStateParams(_action, _key, _value))
            );
        }

        public static void ExecuteRule(
            string _rule,
            List<string> _resourceList,
            Dictionary<string, string> _gameParams
        )
        {
            // The rule name, resource list and game parameters go into TransactionParams
            // unchanged, and the rules iterate its resourceList.
            Luminus.Instance.ExecuteCommand(
                new BasicCommand(
                    "execute_transaction",
                    new TransactionParams(
                        _rule,
                        _resourceList,
                        _gameParams
                    )
                )
            );
        }
    }
}
