/*
 * Defines the metric keys that GameScoreAgent writes after each game and session. Keys with {0}
 * are format strings: session keys take the play session type name from ZENLALIAConsts, and
 * minigame keys take the minigame name. The two helpers fill these formats into concrete keys.
 */
namespace ZENLALIA.Content
{

	public static class GameScoreConsts {

		// ==========================================================================
		// METRICS
		// ==========================================================================

		public const string kTotal_games = "total_games";
		public const string kTotal_games_migrated = "total_games_migrated";
		public const string kTotal_duration = "total_duration";
		/// <summary>
		/// For a session type name n, GetTotalSessionsID gives total_sessions_n.
		/// </summary>
		public const string kTotal_sessions_by_mode = "total_sessions_{0}";
		public const string kLast_score_by_mode = "last_session_score_{0}";
		public const string kBest_score_by_mode = "best_session_score_{0}";
		public const string kAvg_score_by_mode = "avg_session_score_{0}";
		/// <summary>
		/// Minigame formats put the name first: for a minigame alpha this becomes
		/// alpha_total_games.
		/// </summary>
		public const string kTotal_games_by_minigame = "{0}_total_games";
		public const string kBest_score_by_minigame = "{0}_best_score";
		public const string kAvg_score_by_minigame = "{0}_avg_score";
		public const string kLast_stars_by_minigame = "{0}_last_stars";
		public const string kBest_stars_by_minigame = "{0}_best_stars";
		public const string kTotal_insane_by_minigame = "{0}_total_insane";
		public const string kAvg_accuracy_by_minigame = "{0}_avg_accuracy";
		public const string kTotal_flawless_by_minigame = "{0}_total_flawless";
		public const string kTotal_tokens_by_minigame = "{0}_total_tokens";
		public const string kTotal_duration_by_minigame = "{0}_total_duration";
		public const string kRecent_daily_boosts = "recent_daily_boosts";
		public const string kDaily_boost_last_played = "daily_boost_last_played_date";
		/// <summary>
		/// Cap on the stored daily boost sessions; GameScoreAgent drops the oldest entries beyond
		/// it.
		/// </summary>
		public const int MAX_RECENT_DAILY_BOOSTS = 4;
		// ==========================================================================
		// UTIL METHODS
		// ==========================================================================
		public static string GetTotalSessionsID(PlaySessionMode _mode)
		{ return string.Format(kTotal_sessions_by_mode, ZENLALIAConsts.GetPlaySessionTypeName(_mode)); }

		/// <summary>
		/// Same as ZENLALIARuleConsts.GetMiniGameSpecificMetric.
		/// </summary>
		public static string GetMiniGameSpecificMetric(string _format, string _minigame)
		{ return string.Format(_format, _minigame); }
	}
}
