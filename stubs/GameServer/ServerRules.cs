// Stand-in for the game server's rules: the game's own rule executors run on the server stand-in's copy of an account, and plain versions of the rules that the game leaves to the server. Built with player/ (it uses the game's types).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Brimenex.Commands;
using Brimenex.Content.Core.Rules;
using Brimenex.Core.Config;
using Brimenex.GameMetrics;
using Brimenex.Offline.Transactions;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.Servercomm.Json;
using Brimenex.State;
using ValleRia.Utils.Date;
using ZENLALIA;
using ZENLALIA.Content;

namespace GameServer
{
	/// <summary>
	/// Lets the game server stand-in apply a transaction rule with one of the client's own rule
	/// executors, run on the server's copy of the user's resources and metrics; the rules that the
	/// client leaves to the server (daily reward, lucky spin) are plain ones of the server's own.
	/// </summary>
	public static class ServerRules
	{
		private const long kSecondsPerDay = 24 * 60 * 60;
		// The grand prize that a player's first wheel holds: resource, count, days, the last day counted.
		private const string kFirstGrandPrize = ZENLALIAConsts.GRAND_TOKEN_PRIZE_15K_RESOURCE_ID + ",1,0#0";

		private static readonly Random s_random = new Random();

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

		/// <summary>
		/// Every rule that the program sends, over the server's own catalogue and runtime
		/// environment (as they stand when this is called): the game's executors for what the
		/// client can also run offline, the server's own for the daily reward and the lucky spin.
		/// </summary>
		public static void AddGameRules(LocalGameServer _server)
		{
			ContextParserMgr parsers = new ContextParserRecipe().ConfigContainer[ContextParserRecipe.ContextParserKey] as ContextParserMgr;
			IServerResponseParser parser = new SimpleServerResponseParserFactory(parsers).GetParser(new BasicCommand("get_resource_list"));
			ServerResponseResources parsed = (ServerResponseResources)parser.ParseResponse(new JObject { { "status", "OK" }, { "resources", _server.Resources } }.ToString());
			ResourceMgr catalogue = new ResourceMgr();
			foreach (GameResource resource in parsed.Resources) {
				catalogue.AddResource(resource);
			}
			RuntimeEnvMgr environment = new RuntimeEnvMgr();
			foreach (JProperty variable in _server.RuntimeEnvironment.Properties()) {
				environment.AddVar(variable.Name, variable.Value.ToString());
			}
			MetricModifyHelper helper = new MetricModifyHelper();

			LocalGameServer.RuleHandler collect = From(new CollectRule(catalogue, environment, helper));
			_server.Rules["buy"] = From(new BuyRule(catalogue, environment, helper));
			_server.Rules["collect"] = collect;
			_server.Rules[ZENLALIARuleConsts.RULE_GAME_SCORE] = From(new ZENLALIAGameScoreRule(catalogue, environment, helper));
			_server.Rules[ZENLALIARuleConsts.RULE_PLAY_GAME] = From(new ZENLALIAPlayGameRule(catalogue, environment, helper));
			_server.Rules[ZENLALIARuleConsts.RULE_REWARDED_AD] = From(new ZENLALIAWatchRewawrdedVideoRule(catalogue, environment, helper));
			_server.Rules[ZENLALIARuleConsts.RULE_CONSUME_VOUCHER] = From(new ZENLALIAConsumeVoucherRule(catalogue, environment, helper));

			_server.Rules[ZENLALIARuleConsts.RULE_DAILY_REWARD] = (_rule, _resources, _parameters, _account) => DailyReward(environment, _account);
			_server.Rules[ZENLALIARuleConsts.RULE_GET_SPIN_WHEEL] = (_rule, _resources, _parameters, _account) => LuckySpinWheel(_parameters, _account);
			_server.Rules[ZENLALIARuleConsts.RULE_GET_SPIN_PRIZE] = (_rule, _resources, _parameters, _account) => LuckySpinPrize(_account);
			_server.Rules[ZENLALIARuleConsts.RULE_COLLECT_SPIN_PRIZE] = (_rule, _resources, _parameters, _account) => CollectLuckySpinPrize(_account);
			_server.Rules[ZENLALIARuleConsts.RULE_COLLECT_SPIN_GRAND_PRIZE] = (_rule, _resources, _parameters, _account) =>
				CollectLuckySpinGrandPrize(_account, _parameters, collect);
		}

		private static long Now
		{
			get { return DateUtils.GetUNIXTimestampUTC(); }
		}

		/// <summary>
		/// Once a day: the next day of the cycle (back to day 1 after a day without a reward, and
		/// after the last day of the cycle) gives that day's tokens. A second claim on the same day
		/// gives nothing and leaves cycle position 0.
		/// </summary>
		private static bool DailyReward(RuntimeEnvMgr _environment, LocalGameServer.Account _account)
		{
			int cycle;
			if (!int.TryParse(_environment.GetVar("daily_reward_cycle_at"), out cycle) || cycle < 1) {
				return false;
			}
			JToken last = _account.Metrics["dailyreward_last_reward_date"];
			long lastDay = (last == null) ? long.MinValue : last.Value<long>() / kSecondsPerDay;
			if (lastDay == Now / kSecondsPerDay) {
				_account.Metrics["dailyreward_last_cycle_pos"] = 0;
				return true;
			}
			int index = (lastDay == Now / kSecondsPerDay - 1) ? _account.Metrics.Value<int>("dailyreward_current_reward_index") + 1 : 1;
			int day = (index - 1) % cycle + 1;
			int tokens;
			if (!int.TryParse(_environment.GetVar(ZENLALIAConsts.GetDailyRewardVarID(day)), out tokens)) {
				return false;
			}
			AddCount(_account, "tokens", tokens);
			_account.Metrics["dailyreward_last_reward_date"] = Now;
			_account.Metrics["dailyreward_last_cycle_pos"] = day;
			_account.Metrics["dailyreward_current_reward_index"] = index;
			_account.Metrics["dailyreward_current_reward_index_norm"] = day;
			return true;
		}

		/// <summary>
		/// A wheel of token amounts drawn at random, the first (mystery) slot the largest; a player
		/// whose energy is not full also finds a full energy refill on it. The first wheel comes with its grand prize.
		/// </summary>
		private static bool LuckySpinWheel(JObject _parameters, LocalGameServer.Account _account)
		{
			List<string> slots = new List<string> { "tokens:" + 10 * s_random.Next(10, 31) };
			while (slots.Count < LuckySpinConsts.TOTAL_SLOTS) {
				slots.Add("tokens:" + 10 * s_random.Next(1, 10));
			}
			if (_parameters.Value<int>("energy") < _parameters.Value<int>("max_energy")) {
				slots[s_random.Next(1, slots.Count)] = ZENLALIAConsts.FREE_ENERGY_REFILL_RESOURCE_ID + ":1";
			}
			_account.Metrics[LuckySpinConsts.kWheelMetric] = string.Join(",", slots) + "#" + Now;
			if (_account.Metrics[LuckySpinConsts.kGrandPrizeMetric] == null) {
				_account.Metrics[LuckySpinConsts.kGrandPrizeMetric] = kFirstGrandPrize;
			}
			return true;
		}

		/// <summary>
		/// Draws one slot of the player's wheel at random.
		/// </summary>
		private static bool LuckySpinPrize(LocalGameServer.Account _account)
		{
			string[] wheel = Slots(_account);
			if (wheel == null) {
				return false;
			}
			_account.Metrics[LuckySpinConsts.kPrizeMetric] = s_random.Next(wheel.Length) + "#" + Now;
			return true;
		}

		/// <summary>
		/// Gives the drawn slot's prize and counts the day towards the grand prize.
		/// </summary>
		private static bool CollectLuckySpinPrize(LocalGameServer.Account _account)
		{
			string[] wheel = Slots(_account);
			string prize = _account.Metrics.Value<string>(LuckySpinConsts.kPrizeMetric);
			int index;
			if (wheel == null || prize == null || !int.TryParse(prize.Split('#')[0], out index) || index >= wheel.Length) {
				return false;
			}
			string[] slot = wheel[index].Split(':');
			AddCount(_account, slot[0], int.Parse(slot[1]));
			_account.Metrics[LuckySpinConsts.kPrizeMetric] = "collected#" + Now;
			_account.Metrics[LuckySpinConsts.kPrizesCollected] = _account.Metrics.Value<int>(LuckySpinConsts.kPrizesCollected) + 1;

			string[] grand = GrandPrize(_account);
			int days = int.Parse(grand[2]);
			if (long.Parse(grand[3]) / kSecondsPerDay != Now / kSecondsPerDay) {
				days++;
			}
			_account.Metrics[LuckySpinConsts.kGrandPrizeMetric] = grand[0] + "," + grand[1] + "," + days + "#" + Now;
			return true;
		}

		/// <summary>
		/// After the grand prize's days, collects it with the game's collect rule and starts its
		/// days again.
		/// </summary>
		private static bool CollectLuckySpinGrandPrize(LocalGameServer.Account _account, JObject _parameters, LocalGameServer.RuleHandler _collect)
		{
			string[] grand = GrandPrize(_account);
			if (int.Parse(grand[2]) < LuckySpinConsts.GRAND_PRIZE_DAYS
				|| !_collect("collect", new List<string> { grand[0] }, _parameters, _account)) {
				return false;
			}
			_account.Metrics[LuckySpinConsts.kGrandPrizeMetric] = grand[0] + "," + grand[1] + ",0#" + Now;
			return true;
		}

		private static string[] Slots(LocalGameServer.Account _account)
		{
			string wheel = _account.Metrics.Value<string>(LuckySpinConsts.kWheelMetric);
			return (wheel == null) ? null : wheel.Split('#')[0].Split(',');
		}

		/// <summary>
		/// Resource, count, days and the last day counted (UNIX time) of the grand prize.
		/// </summary>
		private static string[] GrandPrize(LocalGameServer.Account _account)
		{
			string grand = _account.Metrics.Value<string>(LuckySpinConsts.kGrandPrizeMetric) ?? kFirstGrandPrize;
			string[] parts = grand.Split('#');
			return parts[0].Split(',').Concat(new[] { parts[1] }).ToArray();
		}

		private static void AddCount(LocalGameServer.Account _account, string _resource, int _count)
		{
			int count;
			_account.State.TryGetValue(_resource, out count);
			_account.State[_resource] = count + _count;
		}
	}
}
