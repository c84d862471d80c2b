/*
 * Applies a finished play session to a player's metrics and to two resource collections, a
 * selected state and a diff state, and every XP or token delta added here goes to both.
 * UpdateWithSessionResults first runs UpdateWithMinigameResults for each game in list order, which
 * adds earned tokens, lets PlayerStatsCalculator update stats, and writes per-minigame counters,
 * bests and averages. It then writes per-mode session metrics from the summed score, and finally
 * adds the session XP and token bonus. Every metric write goes through MetricModifyHelper. A
 * TokenCalculator is built once and reused, while a new PlayerStatsCalculator is built for each
 * use.
 */
using Brimenex.Content.Core.Rules;
using Brimenex.GameMetrics;
using Brimenex.State;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using ValleRia.Utils.Date;
using System;

namespace ZENLALIA.Content
{
    public class GameScoreAgent
    {

		private IResourceMgr m_resourceMgr;
		private IRuntimeEnvMgr m_runtimeEnvMgr;
		private MetricModifyHelper m_metricHelper;
		/// <summary>
		/// Null until GetTokenCalculator first runs, then reused for the life of this agent.
		/// </summary>
		private TokenCalculator m_tokenCalculator;


		public GameScoreAgent(IResourceMgr _resourceMgr, IRuntimeEnvMgr _envMgr, MetricModifyHelper _metricHelper)
		{
			m_resourceMgr = _resourceMgr;
			m_runtimeEnvMgr = _envMgr;
			m_metricHelper = _metricHelper;
		}

        /// <summary>
        /// Order matters: per-game updates run first so the session steps see their counters and
        /// stats, and XP and tokens for the session are added last.
        /// </summary>
        public void UpdateWithSessionResults(IList<GameResults> _results, MetricsContainer _metrics, IResourceCollection _selectedState, IResourceCollection _diffState)
        {
	        foreach(var result in _results)
	        { UpdateWithMinigameResults(result, _metrics, _selectedState, _diffState); }
			// Requires at least one result, since an empty list makes this index throw; the mode,
			// timed and insanity flags come from the first result only.
			var modeConfig = _results[0].GetPlayModeConfig();
	        
			// Update score and total games based on mode
	        UpdateCompositeMetrics(modeConfig, _metrics, CalculateSessionScore(_results), _results);

	        // Add XP and tokens for session
	        UpdateWithSessionBonus(modeConfig.sessionMode, _metrics, _selectedState, _diffState);

        }

        /// <summary>
        /// Reads the current amount from the diff state, lets the calculator change it by ref, then
        /// adds only the difference to both collections. For example, diff xp 40 raised to 70 adds
        /// 30 to the diff state and 30 to the selected state.
        /// </summary>
        private void UpdateWithSessionBonus(PlaySessionMode _mode, MetricsContainer _metrics, IResourceCollection _selectedState, IResourceCollection _diffState)
        {
	        // update xp
	        int xpAmount = _diffState.GetResourceCount("xp");
	        int xpBefore = xpAmount;
	        // A new calculator whose providers read the metrics container at call time, so it sees
	        // the per-game and composite updates already made.
	        var playerStats = CreatePlayerStatsCalculator(_metrics);
	        playerStats.UpdateXPForGameSession( ref xpAmount, _mode);

	        int diff = xpAmount - xpBefore;
	        _diffState.AddResourceCount("xp", diff);
	        _selectedState.AddResourceCount("xp", diff);

	        // update tokens
	        int tokenAmount = _diffState.GetResourceCount("tokens");
	        int tokensBefore = tokenAmount;
	        // May be the cached calculator from the per-game pass, bound to the metrics container
	        // of its first use.
	        GetTokenCalculator(_metrics).UpdateTokensForSession(ref tokenAmount, _mode);
	        int diffTokens = tokenAmount - tokensBefore;
	        _diffState.AddResourceCount("tokens", diffTokens);
	        _selectedState.AddResourceCount("tokens", diffTokens);
        }


        /// <summary>
        /// Plain sum of the per-game scores; an empty list gives 0.
        /// </summary>
        private int CalculateSessionScore(IList<GameResults> _results)
        {
	        int score = 0;
	        foreach (var result in _results)
	        {
		        score += result.score;
	        }
			return score;
        }


        /// <summary>
        /// Tokens are computed against the selected state before UpdateStats runs and before any
        /// tokens are added; the per-game metrics are written after UpdateStats.
        /// </summary>
        public void UpdateWithMinigameResults(GameResults _results, MetricsContainer _metrics, IResourceCollection _selectedState, IResourceCollection _diffState)
        {
	        int earnedTokens = 0;
	        earnedTokens += GetTokenCalculator(_metrics).CalculatedEarnedTokens(_results, _selectedState);

			CreatePlayerStatsCalculator(_metrics).UpdateStats(_results, _metrics, _selectedState, _diffState);

			// update metrics
			UpdateBasicMetrics(_metrics, _results);

			// save tokens delta
			if (earnedTokens > 0)
	        {
		        // Only a positive token count is added, to both collections alike.
		        _selectedState.AddResourceCount("tokens", earnedTokens);
		        _diffState.AddResourceCount("tokens", earnedTokens);
	        }
        }

        /// <summary>
        /// Both providers wrap the same metrics container passed in.
        /// </summary>
        private PlayerStatsCalculator CreatePlayerStatsCalculator(MetricsContainer _metrics)
        {
	        var dataProvider = new LumBasedPlayerStatsFormulaDataProvider(m_resourceMgr, m_runtimeEnvMgr, _metrics, m_metricHelper);
	        var historyProvider = new LumBasedHistoricalMetricsProvider(_metrics);
	        return new PlayerStatsCalculator(dataProvider, historyProvider);
        }

        /// <summary>
        /// Metric keys are GameScoreConsts formats filled with the minigame name, so each minigame
        /// keeps its own counters, bests and averages.
        /// </summary>
        private void UpdateBasicMetrics(MetricsContainer _metrics, GameResults _results)
        {
	        int duration = _results.duration;
			int streak = _results.maxStreak;
	        float stars = _results.bonusLevel;
	        int score = _results.score;
	        float accuracy = _results.accuracy;
	        bool flawless = _results.flawless;
	        var mode = _results.mode;
	        string minigame = _results.minigame;
	        int insaneRounds = _results.insaneRounds;
	        // Combines the difficulty and the raw bonus level into one value; this combo, not the
	        // raw stars, is what the best-stars metric stores.
	        float starRankCombo = SkillRankUtils.GetStarRankCombo(_results.difficulty, stars);

			// update basic counters
			ModifyMetric(_metrics, ADD, GameScoreConsts.kTotal_games, "1");
	        // Duration is added as text, like every value passed to the metric helper.
	        ModifyMetric(_metrics, ADD, GameScoreConsts.kTotal_duration, duration.ToString());
	        ModifyMiniGameMetric(_metrics, ADD, minigame, GameScoreConsts.kTotal_games_by_minigame, "1");

	        // update highscores
	        if (score > 0) { ModifyMiniGameMetric(_metrics, REPLACE_GT, minigame, GameScoreConsts.kBest_score_by_minigame, score.ToString()); }
	        // Only positive star values are offered, written with one decimal.
	        if (stars > 0) { ModifyMiniGameMetric(_metrics, REPLACE_GT, minigame, GameScoreConsts.kBest_stars_by_minigame, starRankCombo.ToString("0.0")); }
	        if (flawless) { ModifyMiniGameMetric(_metrics, ADD, minigame, GameScoreConsts.kTotal_flawless_by_minigame, "1"); }

			// update insane counter
			if (insaneRounds > 0)
	        {
		        ModifyMiniGameMetric(_metrics, ADD, minigame, GameScoreConsts.kTotal_insane_by_minigame, "1");
	        }

	        // update duration
	        ModifyMiniGameMetric(_metrics, ADD, minigame, GameScoreConsts.kTotal_duration_by_minigame, duration.ToString());

			// update the averages of this very important game!
			int totalGames = _metrics.IntMetrics.GetMetric(GetMetricByFormat(minigame, GameScoreConsts.kTotal_games_by_minigame), 1);

	        // update with new avg
	        int oldAvgScore = _metrics.IntMetrics.GetMetric(GetMetricByFormat(minigame, GameScoreConsts.kAvg_score_by_minigame), 0);
	        // totalGames already counts this game because its counter was incremented above; if
	        // the metric is missing, 1 is used. Example: old average 100, score 130, 3 games gives
	        // (100*2+130)/3 = 110.
	        int newAvgScore = CalculateAvgInt(oldAvgScore, score, totalGames);
	        // A zero result is not written, so the stored average is left as it was.
	        if (newAvgScore > 0) { ModifyMiniGameMetric(_metrics, REPLACE, minigame, GameScoreConsts.kAvg_score_by_minigame, newAvgScore.ToString()); }

	        // update accuracy avg
	        float oldAvgAccuracy = _metrics.FloatMetrics.GetMetric(GetMetricByFormat(minigame, GameScoreConsts.kAvg_accuracy_by_minigame), 0.0f);
	        float newAvgAccuracy = CalculateAvgFloat(oldAvgAccuracy, accuracy, totalGames);
	        // The float average is stored with three decimals.
	        if (newAvgAccuracy > 0) { ModifyMiniGameMetric(_metrics, REPLACE, minigame, GameScoreConsts.kAvg_accuracy_by_minigame, newAvgAccuracy.ToString("0.000")); }

		}

        /// <summary>
        /// Counts the session for its mode, updates that mode's last, best and average session
        /// score, and for DailyBoost also records the play time and the recent minigame lists.
        /// </summary>
        private void UpdateCompositeMetrics(CompletePlayModeConfig _modeConfig, MetricsContainer _metrics, int _sessionScore,IList<GameResults> _results)
        {
			int session_length = _results.Count;
			PlaySessionMode mode = _modeConfig.sessionMode;
	        
			// Must come before totalSessions is read below, so the running average includes this
			// session.
			ModifyMetric(_metrics, ADD, GameScoreConsts.GetTotalSessionsID(mode), "1");

			// update the mode's last, best and average session score
			string modeName = ZENLALIAConsts.GetPlaySessionTypeName(mode);
			ModifyMetric(_metrics, REPLACE, GetMetricByFormat(modeName, GameScoreConsts.kLast_score_by_mode), _sessionScore.ToString());
			// The last score is written even when zero; the best score only receives positive
			// values.
			if (_sessionScore > 0) { ModifyMetric(_metrics, REPLACE_GT, GetMetricByFormat(modeName, GameScoreConsts.kBest_score_by_mode), _sessionScore.ToString()); }
			int totalSessions = _metrics.IntMetrics.GetMetric(GameScoreConsts.GetTotalSessionsID(mode), 1);
			int oldAvgSessionScore = _metrics.IntMetrics.GetMetric(GetMetricByFormat(modeName, GameScoreConsts.kAvg_score_by_mode), 0);
			int newAvgSessionScore = CalculateAvgInt(oldAvgSessionScore, _sessionScore, totalSessions);
			if (newAvgSessionScore > 0) { ModifyMetric(_metrics, REPLACE, GetMetricByFormat(modeName, GameScoreConsts.kAvg_score_by_mode), newAvgSessionScore.ToString()); }

			// update daily boost
			if( mode == PlaySessionMode.DailyBoost)
	        {
				// Stores the current UNIX timestamp from DateUtils as a string.
				ModifyMetric(_metrics, REPLACE, GameScoreConsts.kDaily_boost_last_played, DateUtils.GetUNIXTimestamp().ToString());
				string recentGameString = _metrics.GetMetric<string>(GameScoreConsts.kRecent_daily_boosts, string.Empty);
		        // The stored string deserializes to a list of past sessions, each a sequence of
		        // minigame names.
		        var dailyBoostList = AbstractSessionFactoryUnserializer.Unserialize(recentGameString).ToList<IEnumerable<string>>();

		        // The new entry lists this session's minigame names in play order.
		        var newDailyBoost = _results.ToList<GameResults>().ConvertAll<string>((item) => { return item.minigame; });
                dailyBoostList.Add(newDailyBoost);

                int max = GameScoreConsts.MAX_RECENT_DAILY_BOOSTS;
                // Keeps the newest MAX_RECENT_DAILY_BOOSTS entries by dropping from the front:
                // with a cap of 4 and 6 entries, the first 2 are removed.
                if (dailyBoostList.Count > max)
				{
                    dailyBoostList.RemoveRange(0, dailyBoostList.Count - max);
				}

                ModifyMetric(_metrics, REPLACE, GameScoreConsts.kRecent_daily_boosts, AbstractSessionFactoryUnserializer.Serialize(dailyBoostList));
			}


        }


        /// <summary>
        /// Running average: old average times the previous count, plus the new value, over the new
        /// count. Convert.ToInt32 rounds to nearest with ties to even, so 110.5 becomes 110; a
        /// count of 0 returns 0.
        /// </summary>
        public static int CalculateAvgInt(int _currentAvgScore, int _newScore, int _totalGamesNow)
        { return _totalGamesNow == 0 ? 0 : Convert.ToInt32(((_currentAvgScore * (_totalGamesNow - 1)) + _newScore) / (float)_totalGamesNow); }

        /// <summary>
        /// Same formula without rounding: old 0.8, new 0.5 and count 4 give (0.8*3+0.5)/4 = 0.725.
        /// </summary>
        public static float CalculateAvgFloat(float _currentAvg, float _newVal, int _totalGamesNow)
        { return _totalGamesNow == 0 ? 0 : Convert.ToSingle(((_currentAvg * (_totalGamesNow - 1)) + _newVal) / _totalGamesNow); }

        private TokenCalculator GetTokenCalculator(MetricsContainer _metrics)
        {
	        if (m_tokenCalculator == null)
	        {
		        // The data provider is bound to the metrics container of this first call.
		        m_tokenCalculator = new TokenCalculator(m_runtimeEnvMgr, new LumBasedPlayerStatsFormulaDataProvider(m_resourceMgr, m_runtimeEnvMgr, _metrics, m_metricHelper));
	        }

	        return m_tokenCalculator;
        }


        #region very handy shortcuts

        /// <summary>
        /// Fills the minigame name into the key format, then applies the action to that key.
        /// </summary>
        private void ModifyMiniGameMetric(MetricsContainer _container, MetricModifyAction _action, string _minigame, string _metricSuffix, string _value)
        { ModifyMetric(_container, _action, GetMetricByFormat(_minigame, _metricSuffix), _value); }

        /// <summary>
        /// The callee takes the format first and the name second.
        /// </summary>
        private string GetMetricByFormat(string _game, string _metricFormat)
        { return ZENLALIARuleConsts.GetMiniGameSpecificMetric(_metricFormat, _game); }

        /// <summary>
        /// Each call builds one MetricModificationData and applies it to the container.
        /// </summary>
        private void ModifyMetric(MetricsContainer _container, MetricModifyAction _action, string _metric, string _value)
        { m_metricHelper.ModifyMetrics(_container, new MetricModificationData(_action, _metric, _value)); }

        /// <summary>
        /// Short aliases so call sites read as ADD, REPLACE or REPLACE_GT.
        /// </summary>
        private MetricModifyAction ADD { get { return MetricModifyAction.ADD; } }
        private MetricModifyAction REPLACE { get { return MetricModifyAction.REPLACE; } }
        private MetricModifyAction REPLACE_LT { get { return MetricModifyAction.REPLACE_LT; } }
        private MetricModifyAction REPLACE_GT { get { return MetricModifyAction.REPLACE_GT; } }
        #endregion
    }
}
