using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using GameServer;
using Brimenex.Commands;
using Brimenex.GameMetrics;
using Brimenex.Offline.Transactions;
using Brimenex.State;

namespace ZENLALIA.Tests.Backend
{
	/// <summary>
	/// Lets the game server stand-in apply a transaction rule with one of the client's own rule
	/// executors, run on the server's copy of the user's resources and metrics.
	/// </summary>
	public static class ServerRules
	{
		public static LocalGameServer.RuleHandler From(AbstractRuleExecutor _executor)
		{
			return (_rule, _resources, _parameters, _account) => {
				UserState state = new UserState();
				foreach (KeyValuePair<string, int> entry in _account.State) {
					state.SetResourceCount(entry.Key, entry.Value);
				}
				MetricsContainer metrics = new MetricsContainer();
				foreach (JProperty metric in _account.Metrics.Properties()) {
					if (metric.Value.Type == JTokenType.Integer) {
						metrics.IntMetrics.AddMetric(metric.Name, metric.Value.Value<int>());
					} else if (metric.Value.Type == JTokenType.Float) {
						metrics.FloatMetrics.AddMetric(metric.Name, metric.Value.Value<float>());
					} else {
						metrics.StringMetrics.AddMetric(metric.Name, metric.Value.ToString());
					}
				}
				TransactionParams parameters = new TransactionParams(_rule, _resources.ToList(),
					_parameters.Properties().ToDictionary(_p => _p.Name, _p => _p.Value.ToString()));

				if (!_executor.ExecuteTransaction(parameters, state, new BasicState(), metrics).success) {
					return false;
				}

				_account.State = state.GetAllResourceNames().ToDictionary(_name => _name, _name => state.GetResourceCount(_name));
				_account.Metrics = new JObject();
				foreach (KeyValuePair<string, int> entry in metrics.IntMetrics.GetAllMetrics()) {
					_account.Metrics[entry.Key] = entry.Value;
				}
				foreach (KeyValuePair<string, float> entry in metrics.FloatMetrics.GetAllMetrics()) {
					_account.Metrics[entry.Key] = entry.Value;
				}
				foreach (KeyValuePair<string, string> entry in metrics.StringMetrics.GetAllMetrics()) {
					_account.Metrics[entry.Key] = entry.Value;
				}
				return true;
			};
		}
	}
}
