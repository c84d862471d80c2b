/*
 * Holds the string keys shared across rules: rule IDs that executors register for, parameter names
 * in game result data, runtime variable names and formats that tune the XP, token and score
 * formulas, and metric names for player skill and level. The helper methods fill these formats or
 * append suffixes to build concrete keys. GameScoreAgent and
 * LumBasedPlayerStatsFormulaDataProvider find their variables and metrics only through these
 * names, so changing a value here changes which stored data they read.
 */
namespace ZENLALIA.Content {
    /// <summary>
    /// Rule metric consts for a game.
    /// </summary>
    public static class ZENLALIARuleConsts
    {
        #region Rule IDs

        public const string RULE_GAME_SCORE = "game_score";
        public const string RULE_PLAY_GAME = "play_game";
        /// <summary>
        /// ZENLALIAWatchRewawrdedVideoRule registers for this ID.
        /// </summary>
        public const string RULE_REWARDED_AD = "rewarded_ad";
        public const string RULE_DAILY_REWARD = "daily_reward";
        public const string RULE_UNIQUE_REWARD = "unique_reward";
        public const string RULE_CONSUME_VOUCHER = "consume_voucher";
        public const string RULE_GET_SPIN_WHEEL = "get_lucky_spin_wheel";
        public const string RULE_GET_SPIN_PRIZE = "get_lucky_spin_prize";
        public const string RULE_COLLECT_SPIN_PRIZE = "collect_lucky_spin_prize";
        public const string RULE_COLLECT_SPIN_GRAND_PRIZE = "collect_lucky_spin_grand_prize";

        #endregion

        #region Result Params
        /// <summary>
        /// The total number of games <b>attempted</b> in the game session.
        /// </summary>
        public const string kTotalGames = "total_games";
        public const string kMode = "mode";
        public const string kInsanityMode = "insanity_mode";
        public const string kTimeMode = "time_mode";
        public const string kScore = "score";
        /// <summary>
        /// The values are hits and misses, matching the GameResults field names rather than these
        /// constant names.
        /// </summary>
        public const string kCorrectAnswers = "hits";
        public const string kWrongAnswers = "misses";
        /// <summary>
        /// Stars are keyed as bonus_level, matching GameResults.bonusLevel.
        /// </summary>
        public const string kStars = "bonus_level";
        public const string kStarsUnlimited = "bonus_level_unlimited";
        public const string kFlawless = "flawless";
        public const string kAccuracy = "accuracy";
        public const string kMiniGame = "mini_game";
        public const string kInsaneRounds = "insane_rounds";
        public const string kDuration = "duration";
        public const string kStreak = "longest_streak";
        public const string kReactionFactor = "reaction_factor";
        public const string kDifficulty = "difficulty";
        public const string kPerks = "perks";
        public const string kLocalTime = "local_time";
        public const string kBuyNow = "buy_now";
        public const string kVoucherQuantity = "quantity";
        public const string kEnergy = "energy";
        public const string kMaxEnergy = "max_energy";
        #endregion

        #region Runtime Env Variable Names

        public const string kRuntimeVar_TokensFlawless = "tokens_flawless";
        public const string kRuntimeVar_TokensPerMinigame = "tokens_per_minigame";
        public const string kRuntimeVar_TokensCalc_difficulty_factors = "token_calc_difficulty_factors";
        public const string kRuntimeVar_TokensBonusPrefix = "tokens_bonus";
        public const string kRuntimeVar_TokensInsaneLow = "tokens_insane_rounds_low";
        public const string kRuntimeVar_TokensInsaneMid = "tokens_insane_rounds_mid";
        public const string kRuntimeVar_TokensInsaneHigh = "tokens_insane_rounds_high";
        public const string kRuntimeVar_InsaneLowMin = "insane_round_low_min";
        public const string kRuntimeVar_InsaneMidMin = "insane_round_mid_min";
        public const string kRuntimeVar_InsaneHighMin = "insane_round_high_min";
        /// <summary>
        /// {0} is filled by GetScoreCalcFactor.
        /// </summary>
        public const string kRuntimeVar_ScoreCalc_factor_format = "score_calc_{0}_factor";

        public const string kRuntimeVar_XPCalc_minigame = "xp_calc_minigame";
        /// <summary>
        /// The data provider fills {0} with insane or normal for the plain factor, and with timed
        /// or untimed for the min and max factors.
        /// </summary>
        public const string kRuntimeVar_XPCalc_factor_format = "xp_calc_{0}_factor";
        public const string kRuntimeVar_XPCalc_factor_min_format = "xp_calc_{0}_factor_min";
        public const string kRuntimeVar_XPCalc_factor_max_format = "xp_calc_{0}_factor_max";
        /// <summary>
        /// {0} is the floored star count.
        /// </summary>
        public const string kRuntimeVar_XPCalc_bonusformat = "xp_calc_bonus{0}";
        public const string kRuntimeVar_XPCalc_insaneLow = "xp_calc_insane_low";
        public const string kRuntimeVar_XPCalc_insaneMid = "xp_calc_insane_mid";
        public const string kRuntimeVar_XPCalc_insaneHigh = "xp_calc_insane_high";
        public const string kRuntimeVar_XPCalc_flawless_factor = "xp_calc_flawless_factor";
        public const string kRuntimeVar_XPCalc_workout_factor = "xp_calc_workout_factor";
        public const string kRuntimeVar_XPCalc_dailyboost_factor = "xp_calc_dailyboost_factor";
        /// <summary>
        /// A comma list indexed by skill rank.
        /// </summary>
        public const string kRuntimeVar_XPCalc_difficulty_factors = "xp_calc_difficulty_factors";
        public const string kRuntimeVar_TokenCalc_workout_factor = "token_calc_workout_factor";
        public const string kRuntimeVar_TokenCalc_dailyboost_factor = "token_calc_dailyboost_factor";
        public const string kRuntimeVar_TokenCalc_factor_format = "token_calc_{0}_factor";
        public const string kRuntimeVar_TokenCalc_min_factor_format = "token_calc_{0}_factor_min";
        public const string kRuntimeVar_TokenCalc_max_factor_format = "token_calc_{0}_factor_max";
        /// <summary>
        /// {0} is a minigame name here and a category in the next format.
        /// </summary>
        public const string kRuntimeVar_GlobalMaxXP_format = "max_xp_{0}";
        public const string kRuntimeVar_GlobalBestCategoryXP_format = "best_global_index_{0}";
        /// <summary>
        /// A comma list of XP per level; the first entry belongs to level 1.
        /// </summary>
        public const string kRuntimeVar_XPMilestones = "level_xp_milestones";
        public const string kRuntimeVar_SkillWeights = "skill_calc_weights";
        public const string kMetrics_player_level = "player_level";
        /// <summary>
        /// Holds the str_-prefixed latest XP list for each minigame.
        /// </summary>
        public const string kMetricsFormat_minigame_xp_latest = "xp_latest_{0}";
        public const string kMetricsFormat_minigame_skill = "skill_game_{0}";
        public const string kMetricsFormat_category_index = "skill_cat_{0}";
        public const string kMetrics_overall_skill = "skill_overall";
        public const string kMetrics_historical_performance = "historical_performance";
        public const string kMetrics_energy_collected_via_ads = "collected_energy_ad_reward";
        #endregion

        #region Util Methods
        /// <summary>
        /// Appends the index only when it is 0 or more: score with 2 gives score_2, while -1
        /// returns score unchanged.
        /// </summary>
        public static string GetMinigameRawParamByIndex(string _paramID, int _index)
        {
            if (_index > -1) { return _paramID + "_" + _index; }
            return _paramID;
        }
        /// <summary>
        /// For example, GetXPCalcFactor with insane gives xp_calc_insane_factor.
        /// </summary>
        public static string GetXPCalcFactor(string _type) { return string.Format(kRuntimeVar_XPCalc_factor_format, _type); }
        public static string GetXPCalcMinFactor(string _type) { return string.Format(kRuntimeVar_XPCalc_factor_min_format, _type); }
        public static string GetXPCalcMaxFactor(string _type) { return string.Format(kRuntimeVar_XPCalc_factor_max_format, _type); }
        public static string GetTokenCalcFactor(string _type) { return string.Format(kRuntimeVar_TokenCalc_factor_format, _type); }
        public static string GetTokenCalcMinFactor(string _type) { return string.Format(kRuntimeVar_TokenCalc_min_factor_format, _type); }
        public static string GetTokenCalcMaxFactor(string _type) { return string.Format(kRuntimeVar_TokenCalc_max_factor_format, _type); }
        public static string GetScoreCalcFactor(string _type) { return string.Format(kRuntimeVar_ScoreCalc_factor_format, _type); }
        /// <summary>
        /// Joins with an underscore instead of a {0} format: tokens_bonus with alpha gives
        /// tokens_bonus_alpha.
        /// </summary>
        public static string GetMiniGameSpecificVar(string _varPrefix, string _minigame)
        {
            return _varPrefix + "_" + _minigame;
        }
        /// <summary>
        /// Gives the same result as GameScoreConsts.GetMiniGameSpecificMetric; GameScoreAgent
        /// builds its keys through this one.
        /// </summary>
        public static string GetMiniGameSpecificMetric(string _format, string _minigame)
        {
            return string.Format(_format, _minigame);
        }
        #endregion
    }

}
