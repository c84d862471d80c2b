using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZENLALIA
{
    /// <summary>
    /// Provides a simple interface for game alterations based on internal vars
    /// </summary>
    public class VarsGameVarProvider : IGameCoreVarProvider
    {
        private IList<StarBonusConfig> m_cachedStarBonuses;
        private string m_minigame;

        /// <summary>
        /// The minigame name is prefixed to per-game var keys, so "x" reads "x_max_progress",
        /// "x_theme" and so on.
        /// </summary>
        public VarsGameVarProvider(string _minigame)
        {
            m_minigame = _minigame;
        }

        public string Minigame
        {
            get { return m_minigame; }
        }

        /// <summary>
        /// How many correct levels to be played at a given game?
        /// </summary>
        public int MaxProgress
        {
            get { return Vars.i.GetInt(m_minigame + "_max_progress"); }
        }

        /// <summary>
        /// How many seconds are remaining before time expires for the last time?
        /// Time up visual clues apply when this hits this threshold
        /// </summary>
        public TimeSpan EndingTimeWarningCritical
        {
            get
            {
                int secs = Vars.i.GetInt("time_warning_critical_sec");
                return TimeSpan.FromSeconds(secs);
            }
        }

        /// <summary>
        /// How many seconds are remaining before time expires for the first time?
        /// Time up visual clues apply when this hits this threshold
        /// </summary>
        public TimeSpan EndingTimeWarningSoft
        {
            get
            {
                int secs = Vars.i.GetInt("time_warning_soft_sec");
                return TimeSpan.FromSeconds(secs);
            }
        }

        /// <summary>
        /// How many times can the player pause the game before game over?
        /// </summary>
        public int MaxInterrupts
        {
            get { return Vars.i.GetInt("minigame_maximum_pausable_interrupts"); }
        }
        
        public string Theme
        {
            get { return Vars.i.GetString(m_minigame + "_theme"); }
        }

        /// <summary>
        /// The amount of time a minigame starts with (a fixed amount for all games for the moment)
        /// </summary>
        public TimeSpan StartingDuration
        {
            get { return TimeSpan.FromSeconds(Vars.i.GetInt("starting_time_fixed")); }
        }

        /// <summary>
        /// An amount of consecutive wrong answers required to trigger an action
        /// that attempts to help the player (eg. a visual clue, etc)
        /// </summary>
        public int BacktrackAfterFails
        {
            get { return Vars.i.GetInt(m_minigame + "_backtrack_after_fails"); }
        }

        /// <summary>
        /// The factor by which a level's ideal speed "band" changes
        /// </summary>
        public float PerfectSpeedFactor
        {
            get { return Vars.i.GetFloat(m_minigame + "_perfect_speed_factor"); }
        }

        /// <summary>
        /// The amount of splitter value that is added to a level's ideal speed.
        /// </summary>
        public float SpeedMultiplier
        {
            get { return Vars.i.GetFloat("minigame_speed_multiplier"); }
        }

        /// <summary>
        /// The minimum number of points the player may get per level, given
        /// their current speed factor
        /// </summary>
        public float MinimumScore
        {
            get { return Vars.i.GetFloat(m_minigame + "_min_score"); }
        }

        /// <summary>
        /// When a player's average reaction time is faster than or equal to this ratio,
        /// there will be a time penalty associated with wrong answers
        /// </summary>
        public float PenaltyReactionFactor
        {
            get { return Vars.i.GetFloat("minigame_average_reaction_ratio_for_penalties"); }
        }

        /// <summary>
        /// The minimum amount of stars that has to be obtained for
        /// a game to be considered flawless and properly rewarded
        /// as such.
        /// </summary>
        public int MinStarsForFlawless
        {
            get { return Vars.i.GetInt("min_star_for_flawless"); }
        }

        /// <summary>
        /// Returns the list of star bonuses for this minigame
        /// </summary>
        public IList<StarBonusConfig> StarBonuses
        {
            get
            {
                // Built once on first read. Later changes to the combo vars are not seen by this
                // instance.
                if (m_cachedStarBonuses == null)
                {
                    CacheStarBonuses();
                }

                return m_cachedStarBonuses;
            }
        }

        /// <summary>
        /// The amount of stars to be collected in a given minigame
        /// </summary>
        public int TotalStars
        {
            get { return StarBonuses.Count; }
        }

        /// <summary>
        /// Returns the maximum amount of stars allowed by the game
        /// </summary>
        public int MaxStarsInternal
        {
            get { return Vars.i.GetInt("total_max_stars"); }
        }

        /// <summary>
        /// For internal use only
        /// </summary>
        public int TotalCorrectAnswersInternal
        {
            // Same value as TotalCorrectAnswersForLastStar. The decorator reads it through this
            // member to get the full, uncut sum.
            get { return TotalCorrectAnswersForLastStar; }
        }

        /// <summary>
        /// Get the bare number of correct answers required to get
        /// to the per-game maximum available number of stars.
        /// </summary>
        public int TotalCorrectAnswersForLastStar
        {
            get
            {
                int correctAnswers = 0;

                foreach (var starBonusConfig in StarBonuses)
                {
                    // CorrectLevelIndex holds the gap since the previous star, so the sum gives
                    // the cumulative count. For example, gaps 3, 4 and 5 give 12.
                    correctAnswers += starBonusConfig.CorrectLevelIndex;
                }

                return correctAnswers;
            }
        }

        /// <summary>
        /// The max number of insane rounds available for untimed game modes
        /// </summary>
        public int MaxInsaneRoundsInUntimedMode
        {
            get { return Vars.i.GetInt("max_insane_rounds_in_untimed_mode"); }
        }

        /// <summary>
        /// Minigame reward percentage for flawless experience (single game)
        /// </summary>
        public float MinigameFlawlessPercent
        {
            get { return Vars.i.GetFloat(m_minigame + "_real_flawless_percent"); }
        }

        /// <summary>
        /// Average reward percentage for flawless experience (multiple games)
        /// </summary>
        public float AverageFlawlessPercent
        {
            get { return Vars.i.GetFloat("avg_game_real_flawless_percent"); }
        }

        /// <summary>
        /// Base reward percentage given as consolation prize for not achieving
        /// 3 stars in a minigame
        /// </summary>
        public float BaseFlawlessRewardPercent
        {
            get { return Vars.i.GetFloat("base_flawless_percent"); }
        }

        /// <summary>
        /// Flawless Formula exponent
        /// </summary>
        public float FlawlessExponent
        {
            get { return Vars.i.GetFloat("flawless_exponent"); }
        }

        /// <summary>
        /// Flawless Formula bases
        /// </summary>
        public IList<float> FlawlessBasePerStar
        {
            get { return new List<float>(Vars.i.GetFloatArray("flawless_base_per_star")); }
        }

        public int MaxStreakBonusScore
        {
            get { return Vars.i.GetInt("max_streak_score"); }
        }

        /// <summary>
        /// Obtains the time bonus factor of the first insane round for this game.
        /// </summary>
        public float GetFirstInsaneRoundTimeBonusFactor(string _gameID)
        {
            float defaultFactor = Vars.i.GetFloat("insane_round_extra_time_initial_factor");
            String varName = _gameID + "_insane_round_initial_bonus_time_factor";
            // A per-game factor scales the shared default instead of replacing it. For example,
            // 1.5 times a default of 2 gives 3.
            if (Vars.i.Exists(varName))
            {
                return Vars.i.GetFloat(varName) * defaultFactor;
            }
            else
            {
                return defaultFactor;
            }
        }

        /// <summary>
        /// Obtains the time bonus factor of the subsequent insane rounds for this game.
        /// </summary>
        public float GetSubsequentInsaneRoundTimeBonusFactor(string _gameID)
        {
            String varName = _gameID + "_insane_round_bonus_time_factor";
            if (Vars.i.Exists(varName))
            {
                return Vars.i.GetFloat(varName);
            }
            else
            {
                // Without a per-game var, later rounds use a neutral factor of 1.
                return 1f;
            }
        }

        /// <summary>
        /// Obtains the decay so that the baseline of level one continues to be applied after the first insane round
        /// </summary>
        public float InsaneRoundTimeBonusDecay
        {
            get { return Vars.i.GetFloat("insane_round_extra_time_decay_factor"); }
        }

        /// <summary>
        /// Turns the three parallel combo arrays into star configs. "_combo_chains" holds
        /// cumulative level counts, and each star stores the levels needed after the previous star.
        /// For example, chains 3, 7, 12 give gaps 3, 4, 5.
        /// </summary>
        private void CacheStarBonuses()
        {
            List<int> chains = new List<int>(Vars.i.GetIntArray(m_minigame + "_combo_chains"));
            List<int> pointsMultipliers = new List<int>(Vars.i.GetIntArray(m_minigame + "_combo_points"));
            List<float> timeMultipliers = new List<float>(Vars.i.GetFloatArray(m_minigame + "_combo_time"));

            // The arrays are matched by index, so a length mismatch fails loudly here rather than
            // reading past an array's end.
            if (chains.Count != pointsMultipliers.Count || chains.Count != timeMultipliers.Count)
            {
                throw new Exception("Bonus arrays for " + m_minigame + " have a different length.");
            }

            int levelsSoFar = 0;
            var starBonusConfigs = new List<StarBonusConfig>();
            for (int i = 0; i < chains.Count; i++)
            {
                starBonusConfigs.Add(new StarBonusConfig(chains[i] - levelsSoFar, new BonusParams(
                    new Bonus(TimeSpan.FromSeconds(timeMultipliers[i]), pointsMultipliers[i]), BonusType.FullStar
                )));
                // Assumes chains rise; a smaller value than the one before would give a negative
                // gap.
                levelsSoFar = chains[i];
            }

            m_cachedStarBonuses = starBonusConfigs;
        }
    }
}
