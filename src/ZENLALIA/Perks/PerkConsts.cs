/*
 * Gathers the string constants of the perk system. These are the trait identifiers that
 * ExecutorFactory compares with EffectType and ExecutorRepo uses as keys, the parameter name
 * strings, and the string values those parameters can take. AllTraits and AllGameModes build a new
 * list on each access, so a caller may change its copy without affecting other callers.
 */
using System.Collections.Generic;

namespace ZENLALIA.Perks
{
	public static class PerkConsts
	{
        /// <summary>
        /// Format strings whose {0} placeholder is filled by string.Format.
        /// </summary>
        public const string PERK_NAME_FORMAT = "petbot_{0}_name";
        public const string PERK_DESCR_FORMAT = "petbot_{0}_notification_descr";

        /// <summary>
        /// Not part of AllTraits, and has no branch in ExecutorFactory.
        /// </summary>
        public const string PERK_TRAIT = "perk";
        public const string END_GAME_SCORE_TRAIT = "end-game-score";
        public const string END_GAME_XP_TRAIT = "end-game-xp";
        public const string END_GAME_TOKENS_TRAIT = "end-game-tokens";
        public const string IN_GAME_SCORE_SPEED_TRAIT = "in-game-score-speed";
        public const string IN_GAME_SCORE_MISTAKE_TRAIT = "in-game-score-mistake";
        public const string MISTAKE_SAVE_TRAIT = "mistake-save";        
        public const string TIME_EXTENSION_START_TRAIT = "time-extension-start";
        public const string TIME_EXTENSION_END_TRAIT = "time-extension-end";
        public const string ENERGY_REFILL_BEST_SCORE_TRAIT = "energy-refill-best-score";
        public const string EXTRA_MOVES_END_TRAIT = "extra-moves-end";

		public const string ODDS = "odds";

        public const string SCORE_MULTIPLIER = "score_multiplier";
        public const string SCORE_PENALTY = "score_penalty";
        public const string XP_MULTIPLIER = "xp_multiplier";
        public const string TOKEN_MULTIPLIER = "token_multiplier";
        /// <summary>
        /// Its value, insanity_modes, differs from the constant's name.
        /// </summary>
        public const string MISTAKE_SAVE_GAME_MODES = "insanity_modes";
        public const string MISTAKE_SAVE_TYPE = "affected_mistake_type";
        public const string MISTAKE_TOTAL_MISTAKES = "total_mistakes";
        public const string PLAY_SESSION_MODES = "play_session_modes";
        public const string ENERGY_MODES = "energy_modes";
        public const string TIME_MODES = "time_modes";
        public const string TIME_EXTENSION_TIME_BONUS = "time_bonus";
        public const string ENERGY_REFILL_UNITS = "energy_units";
        public const string EXTRA_MOVES_PERCENT = "moves_percent";

        public const string SCORE_TYPE_MISTAKE = "mistake";
        public const string SCORE_TYPE_SPEED_BONUS = "speed-bonus";

        /// <summary>
        /// The regular mode is spelled normal as a value, and ENERGY_MODE_CONSUMING below is
        /// spelled consumed.
        /// </summary>
        public const string MISTAKE_SAVE_MODE_REGULAR = "normal";
        public const string MISTAKE_SAVE_MODE_INSANE = "insane";
        public const string MISTAKE_SAVE_TYPE_FIRST = "first";
        public const string MISTAKE_SAVE_TYPE_ALL = "all";
        public const string PLAY_SESSION_MODE_QUICK_GAME = "quick_game";
        public const string PLAY_SESSION_MODE_DAILY_BOOST = "daily_boost";
        public const string PLAY_SESSION_MODE_CUSTOM_WORKOUT = "custom_workout";
        public const string ENERGY_MODE_FREE = "free";
        public const string ENERGY_MODE_CONSUMING = "consumed";
        public const string TIME_MODE_TIMED = "timed";
        public const string TIME_MODE_UNTIMED = "untimed";

        /// <summary>
        /// Lists the ten traits, each of which has a branch in ExecutorFactory; PERK_TRAIT is left
        /// out.
        /// </summary>
        public static IList<string> AllTraits
        {
            get
            {
                return new List<string>()
                {
                    END_GAME_SCORE_TRAIT, END_GAME_XP_TRAIT, END_GAME_TOKENS_TRAIT,
                    IN_GAME_SCORE_SPEED_TRAIT, IN_GAME_SCORE_MISTAKE_TRAIT,
                    MISTAKE_SAVE_TRAIT, TIME_EXTENSION_END_TRAIT, TIME_EXTENSION_START_TRAIT,
                    ENERGY_REFILL_BEST_SCORE_TRAIT, EXTRA_MOVES_END_TRAIT
                };
            }
        }

        /// <summary>
        /// Returns QuickGame, DailyBoost and CustomWorkout in that order.
        /// </summary>
        public static IList<PlaySessionMode> AllGameModes
		{
            get
            {
                return new List<PlaySessionMode>()
                {
                    PlaySessionMode.QuickGame,
                    PlaySessionMode.DailyBoost,
                    PlaySessionMode.CustomWorkout
                };
            }
        }
	}
}
