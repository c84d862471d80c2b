/*
 * Supplies the stats and token calculators with tuning values and stored player progress. Tuning
 * values are runtime environment variables read as strings on every access, with a string
 * fallback, then parsed, floats with the invariant culture. Nothing is cached, so a changed
 * variable takes effect on the next read. Player data such as latest XP lists, skill indexes,
 * level and history is read from the metrics provider and written back through MetricModifyHelper
 * with REPLACE.
 */
using System;
using System.Globalization;
using Brimenex.Resources;
using System.Collections.Generic;
using System.Linq;
using Brimenex.GameMetrics;
using Brimenex.State;
using ValleRia.Utils;

namespace ZENLALIA.Content
{
	/// <summary>
	/// GameScoreAgent creates new instances over the metrics container it is updating.
	/// </summary>
	public class LumBasedPlayerStatsFormulaDataProvider : IPlayerStatsFormulaDataStorage
	{
		/// <summary>
		/// Prepended to XP lists when saved and stripped when read, so a stored list looks like
		/// str_3,5.
		/// </summary>
		private const string kPrefix_numericListForMetrics = "str_";

		private IResourceMgr m_resourceMgr;
		private IRuntimeEnvMgr m_runtimeVars;
		private IMetricsProvider m_metrics;
		private MetricModifyHelper m_metricModHelper;

		public LumBasedPlayerStatsFormulaDataProvider(IResourceMgr _resourceMgr, IRuntimeEnvMgr _runtimeVars,IMetricsProvider _metrics, MetricModifyHelper _metricModHelper)
		{
			m_runtimeVars = _runtimeVars;
			m_resourceMgr = _resourceMgr;
			m_metrics = _metrics;
			m_metricModHelper = _metricModHelper;
		}

		/// <summary>
		/// Base XP per minigame; 0 when the variable is unset.
		/// </summary>
		public int XPStandard { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_minigame, "0")); } }

		public int GetXPForStars(float _bonusLevel)
		{
			// The bonus level is floored before lookup: 2.7 reads xp_calc_bonus2, and a missing
			// variable yields 0.
			int stars = Convert.ToInt16(Math.Floor(_bonusLevel));
			string var = string.Format(ZENLALIARuleConsts.kRuntimeVar_XPCalc_bonusformat, stars);
			return Convert.ToInt32(m_runtimeVars.GetVar(var, "0"));
		}

		public int XPInsaneLow { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_insaneLow, "0")); } }
		public int XPInsaneMid { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_insaneMid, "0")); } }
		public int XPInsaneHigh { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_insaneHigh, "0")); } }

		/// <summary>
		/// Factor defaults are 1.0, so an unset factor leaves an amount unchanged.
		/// </summary>
		public float XPFlawlessFactor { get { return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_flawless_factor, "1.0"), CultureInfo.InvariantCulture); } }
		public float XPWorkoutFactor { get { return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_workout_factor, "1.0"), CultureInfo.InvariantCulture); } }
		public float XPDailyBoostFactor { get { return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPCalc_dailyboost_factor, "1.0"), CultureInfo.InvariantCulture); } }

		public float TokenWorkoutFactor { get { return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_TokenCalc_workout_factor, "1.0"), CultureInfo.InvariantCulture); } }
		public float TokenDailyBoostFactor { get { return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_TokenCalc_dailyboost_factor, "1.0"), CultureInfo.InvariantCulture); } }
		/// <summary>
		/// Picks the entry at the skill rank's index from a comma list; the fallback holds four 1.0
		/// entries.
		/// </summary>
		public float GetTokenFactorForSkillRank(SkillRank _skillRank) { return GetFloatInArrayBySkillRank(_skillRank, ZENLALIARuleConsts.kRuntimeVar_TokensCalc_difficulty_factors, "1.0,1.0,1.0,1.0"); }

		/// <summary>
		/// Insane round thresholds default to 0, 10 and 20 for low, mid and high.
		/// </summary>
		public int InsaneLimitLow { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_InsaneLowMin, "0")); } }
		public int InsaneLimitMid { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_InsaneMidMin, "10")); } }
		public int InsaneLimitHigh { get { return Convert.ToInt32(m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_InsaneHighMin, "20")); } }
		/// <summary>
		/// Equals the number of XP milestones; with the fallback 0 the list has one entry, so the
		/// result is 1.
		/// </summary>
		public int MaxLevel { get { return GetLevelXPMilestones().Count; } }


		/// <summary>
		/// The flag picks the variable pair, for example token_calc_timed_factor_min and
		/// token_calc_timed_factor_max; each defaults to 1.0.
		/// </summary>
		public IPair<float, float> GetTokenFactorsForTimeMode(bool _timeMode)
		{
			var timeModeStr = _timeMode ? "timed" : "untimed";

			float min = Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetTokenCalcMinFactor(timeModeStr), "1.0"), CultureInfo.InvariantCulture);
			float max = Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetTokenCalcMaxFactor(timeModeStr), "1.0"), CultureInfo.InvariantCulture);
			return new Pair<float, float>(min, max);
		}

		/// <summary>
		/// Reads xp_calc_insane_factor or xp_calc_normal_factor.
		/// </summary>
		public float GetXPFactorForInsaneMode(bool _insaneMode)
		{
			var insane = _insaneMode ? "insane" : "normal";
			return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetXPCalcFactor(insane), "1.0"), CultureInfo.InvariantCulture);
		}

		public IPair<float, float> GetXPFactorsForTimeMode(bool _timeMode)
		{
			var timeModeStr = _timeMode ? "timed" : "untimed";

			float min = Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetXPCalcMinFactor(timeModeStr), "1.0"), CultureInfo.InvariantCulture);
			float max = Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetXPCalcMaxFactor(timeModeStr), "1.0"), CultureInfo.InvariantCulture);
			return new Pair<float, float>(min, max);
		}

		public float GetTokenFactorForInsaneMode(bool _insaneMode)
		{
			var insane = _insaneMode ? "insane" : "normal";
			return Convert.ToSingle(m_runtimeVars.GetVar(ZENLALIARuleConsts.GetTokenCalcFactor(insane), "1.0"), CultureInfo.InvariantCulture);
		}

		public float GetXPFactorForSkillRank(SkillRank _skillRank)
		{ return GetFloatInArrayBySkillRank(_skillRank, ZENLALIARuleConsts.kRuntimeVar_XPCalc_difficulty_factors, "1.0,1.0,1.0,1.0"); }

		public int GetMaxXPForMinigame(string _minigame)
		{
			string varID = string.Format(ZENLALIARuleConsts.kRuntimeVar_GlobalMaxXP_format, _minigame);
			// Falls back to 1 when unset.
			return Convert.ToInt32(m_runtimeVars.GetVar(varID, "1"));
		}

		public int GetBestXPForSkill(string _category)
		{
			string varID = string.Format(ZENLALIARuleConsts.kRuntimeVar_GlobalBestCategoryXP_format, _category);
			// Falls back to 1000 when unset.
			return Convert.ToInt32(m_runtimeVars.GetVar(varID, "1000"));
		}

		public IList<int> GetLatestXPList(string _minigame)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_minigame_xp_latest, _minigame);
			// A missing metric yields no entries after the prefix is stripped and the string
			// split.
			string serialized = m_metrics.Metrics.GetMetric<string>(metricID, string.Empty);
			return UnserializeIntListForMetrics(serialized);
		}

		public int GetMinigameSkillIndex(string _minigame)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_minigame_skill, _minigame);
			return m_metrics.Metrics.GetMetric<int>(metricID, 0);
		}

		public int GetCategorySkillIndex(string _category)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_category_index, _category);
			return m_metrics.Metrics.GetMetric<int>(metricID, 0);
		}

		public int GetOverallSkillIndex()
		{
			return m_metrics.Metrics.GetMetric<int>(ZENLALIARuleConsts.kMetrics_overall_skill, 0);
		}

		public IList<float> GetWeightsForSkillCalculation()
		{
			// Falls back to a single weight of 1.
			string serialized = m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_SkillWeights, "1");
			return UnserializeFloatList(serialized);
		}

		public int PlayerLevel { get { return m_metrics.Metrics.GetMetric<int>(ZENLALIARuleConsts.kMetrics_player_level, 1); } }

		public IList<int> GetLevelXPMilestones()
		{
			string serialized = m_runtimeVars.GetVar(ZENLALIARuleConsts.kRuntimeVar_XPMilestones, "0");
			return UnserializeIntList(serialized);
		}

		/// <summary>
		/// Level 1 maps to the first milestone; levels below 1 give 0 and levels past the list give
		/// int.MaxValue. With milestones 0,100,250, level 2 gives 100 and level 4 gives
		/// int.MaxValue.
		/// </summary>
		public int GetXPAtLevel(int _level)
		{
			var xpMilestones = GetLevelXPMilestones();
			if(_level < 1) { return 0; }
			if (_level <= xpMilestones.Count) { return xpMilestones[_level - 1]; }
			return int.MaxValue;
		}

		public void SaveLatestXPList(string _minigame, IList<int> _list)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_minigame_xp_latest, _minigame);
			var value = SerializeIntListForMetrics(_list);
			// Replaces the whole stored list rather than appending to it.
			ReplaceMetric(metricID, value);
		}

		public void SaveMinigameIndex(string _minigame, int _index)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_minigame_skill, _minigame);
			ReplaceMetric(metricID, _index);
		}

		public void SaveCategoryIndex(string _category, int _index)
		{
			var metricID = string.Format(ZENLALIARuleConsts.kMetricsFormat_category_index, _category);
			ReplaceMetric(metricID, _index);
		}

		public void SaveOverallIndex(int _index)
		{
			ReplaceMetric(ZENLALIARuleConsts.kMetrics_overall_skill, _index);
		}

		public void SaveLevel(int _level)
		{
			ReplaceMetric(ZENLALIARuleConsts.kMetrics_player_level, _level);
		}

		public void SaveHistory(string _serialized)
		{
			ReplaceMetric(ZENLALIARuleConsts.kMetrics_historical_performance, _serialized);
		}

		// ========================================================
		// UTIL METHODS
		// ========================================================

		private List<float> UnserializeFloatList(string _serialized) { return _serialized.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(item => Convert.ToSingle(item, CultureInfo.InvariantCulture)); }

		/// <summary>
		/// Empty entries between commas are dropped; a non-numeric entry makes Convert.ToInt32
		/// throw FormatException.
		/// </summary>
		private IList<int> UnserializeIntList(string _serialized) { return _serialized.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(Convert.ToInt32); }

		private string SerializeIntListForMetrics(IList<int> _list)
		{
			// For example, [3, 5] becomes str_3,5.
			return kPrefix_numericListForMetrics + string.Join(",",_list.ToList().ConvertAll(x => x.ToString()).ToArray());
		}

		private IList<int> UnserializeIntListForMetrics(string _serialized)
		{
			// Removes every occurrence of the prefix before splitting.
			string reformatted = _serialized.Replace(kPrefix_numericListForMetrics, string.Empty);
			return UnserializeIntList(reformatted);
		}

		/// <summary>
		/// Stores the ToString form of whatever is passed, an int or a string.
		/// </summary>
		private void ReplaceMetric(string _metricID, object _index)
		{ m_metricModHelper.ModifyMetrics(m_metrics, new MetricModificationData(MetricModifyAction.REPLACE, _metricID, _index.ToString())); }


		private float GetFloatInArrayBySkillRank(SkillRank _skillRank, string _varID, string _fallback)
		{
			int index = SkillRankUtils.GetRankValue(_skillRank);
			string base64 = m_runtimeVars.GetVar(_varID, _fallback);
			var list = UnserializeFloatList(base64);
			// The configured list needs an entry at the rank's index, or the indexer throws
			// ArgumentOutOfRangeException.
			return list[index];
		}
	}
}
