/*
 * Holds the string IDs the game uses for store resources, experiment features, minigames, item
 * traits, play modes and config keys, plus small static helpers that map between these strings and
 * enums such as PlaySessionMode, PlayDifficultyType and GameFeature. Several helpers come in pairs
 * that must agree, such as GetPlaySessionTypeName with GetPlaySessionMode and
 * GetVoucherResourceByFeature with GetFeatureByVoucherResource. Each helper handles unknown input
 * its own way: some return null or an empty string, others throw. The list properties build a new
 * list on every access, so a caller can change its copy without affecting any other caller.
 */
using System;
using System.Collections.Generic;
using ValleRia.Utils;

namespace ZENLALIA
{

    /**
     * This class contains all constants used by ZENLALIA
     */
    public static class ZENLALIAConsts {

        /**
         * GAME RESOURCE ID CONSTS
         */
        public const string TOKENS_RESOURCE_ID = "tokens";
        public const string XP_RESOURCE_ID = "xp";
        /// <summary>
        /// Prefix that GetTryGameResourceID joins to a minigame resource ID.
        /// </summary>
        public const string TRYGAME_PREFIX_RESOURCE_ID = "TryGame_";
        /// <summary>
        /// Format string with one placeholder; formatting it with 3 gives 'Level_3'.
        /// </summary>
        public const string LEVEL_FORMAT_RESOURCE_ID = "Level_{0}";
        public const string PERK_POINTS_RESOURCE_ID = "perk_points";
        public const string PERK_INVENTORY_SLOTS_RESOURCE_ID = "perk_inventory_slots";

        public const string DAILY_BOOST_FAKE_RESOURCE_ID = "DailyBoost";
        public const string SINGLE_GAME_RESOURCE_ID = "SingleGameMode";
        public const string RELAXED_GAME_MODE_RESOURCE_ID = "RelaxedMode";
        public const string INSANE_GAME_MODE_RESOURCE_ID = "InsaneMode";
        public const string CUSTOM_WORKOUT_RESOURCE_ID = "CustomWorkout";

        public const string ITEM_PACK_100_RESOURCE_ID = "ItemPack100";
        public const string ITEM_PACK_200_RESOURCE_ID = "ItemPack200";
        public const string ITEM_PACK_300_RESOURCE_ID = "ItemPack300";

        public const string ENERGY_REFILL_RESOURCE_ID = "EnergyRefill";
        public const string FREE_PASS_RESOURCE_ID = "FreePass";
        public const string MONTHLY_PREMIUM_RESOURCE_ID = "MonthlyPass";
        public const string ENERGY_EXTENSION_RESOURCE_ID = "EnergyExtension";
        public const string ENERGY_GENERATOR_RESOURCE_ID = "EnergyGenerator";
        public const string PREMIUM_VOUCHER_PACK20_RESOURCE_ID = "PremiumVoucherPack20";

        public const string GRAND_TOKEN_PRIZE_15K_RESOURCE_ID = "GrandTokenPrize15K";
        public const string DUPLICATOR_RESOURCE_ID = "TokensDuplicator";
        public const string TOKEN_HANDFUL_RESOURCE_ID = "TokensHandful";
        public const string TOKEN_PIGGY_RESOURCE_ID = "TokensPiggy";
        public const string TOKEN_BOX_RESOURCE_ID = "TokensBox";
        public const string TOKEN_SAFE_RESOURCE_ID = "TokensSafe";

        public const string STATS_RESOURCE_ID = "Stats";
        public const string STATS_GIFT_RESOURCE_ID = "StatsGift";

        public const string CLOCKWORK_HEART = "ClockworkHeart";

        public const string REMOVE_ADS_RESOURCE_ID = "RemoveAds";
        public const string STARTER_PACK_RESOURCE_ID = "StarterPack";

        public const string INITIAL_GAME_REWARD     = "InitialInventoryReward";
        public const string LEVEL2_FORCED_XP_REWARD = "Level2ForcedXPReward";

        public const string FREE_ENERGY_REFILL_RESOURCE_ID = "FreeEnergyRefill";
        public const string FREE_ENERGY_UNIT_REFILL_RESOURCE_ID = "FreeEnergyUnitRefill";

        /**
         * EXPERIMENT FEATURE ID CONSTS
         */
        public const string EXP_FEATURE_ENERGY          = "energy";
        public const string EXP_FEATURE_PREMIUM_ACCESS  = "premium";
        public const string EXP_FEATURE_STATS           = "stats";
        public const string EXP_FEATURE_FREE_ENERGY     = "free-energy";
        public const string EXP_FEATURE_DOUBLE_TOKENS   = "double-tokens";

        /// <summary>
        /// Base premium voucher ID, returned by GetVoucherResourceByFeature for PremiumContent and
        /// used as the stem of the specific voucher format below, so changing it changes both.
        /// </summary>
        public const string PREMIUM_VOUCHER_RESOURCE_ID = "premium_access_voucher";
        /// <summary>
        /// Joined at compile time into 'premium_access_voucher_{0}', so formatting appends an
        /// underscore and the given ID; GetFeatureByVoucherResource matches only the base ID and
        /// throws for these formatted ones.
        /// </summary>
        public const string SPECIFIC_PREMIUM_VOUCHER_RESOURCE_ID_FORMAT = PREMIUM_VOUCHER_RESOURCE_ID + "_{0}";
        /// <summary>
        /// Paired with GameFeature.RelaxedMode in both voucher helpers, which must stay in step.
        /// </summary>
        public const string RELAXED_VOUCHER_RESOURCE_ID = "relaxed_mode_voucher";

        public const string VIDEO_TOKEN_REWARD_RESOURCE_ID = "VideoTokenReward";
        public const string VIDEO_ENERGY_REWARD_RESOURCE_ID = "VideoEnergyReward";
        public const string VIDEO_RELAXED_MODE_REWARD_RESOURCE_ID = "VideoRelaxedModeReward";
        public const string VIDEO_DAILY_REWARD_RESOURCE_ID = "VideoExtraDailyReward";
        public const string FORCED_VIDEO_ENERGY_REWARD_RESOURCE_ID = "ForcedVideoEnergyReward";

        public const string VIDEO_LUCKY_SPIN_REWARD_RESOURCE_ID = "VideoLuckySpinReward";

        public const string FB_LIKE_RESOURCE_ID = "FacebookLike";
        public const string TWITTER_FOLLOW_RESOURCE_ID = "TwitterFollow";
        public const string RATE_GAME_RESOURCE_ID = "RateGame";
        public const string WATCH_CREDITS_RESOURCE_ID = "WatchCredits";
        public const string FEEDBACK_SURVEY_RESOURCE_ID = "FeedbackSurvey";
        public const string TELL_A_FRIEND_RESOURCE_ID = "TellAFriend";
        public const string FB_SHARE_RESOURCE_ID = "FacebookShare";
        public const string ACCOUNT_REWARD_RESOURCE_ID = "FBConnectReward";

        /**
         * GAMEPACK CONSTS
         */
        public const string FREE_GAMEPACK_LEGACY_RESOURCE_ID = "GamePack0";
        public const string GAMEPACK1_LEGACY_RESOURCE_ID = "GamePack1";
        public const string GAMEPACK2_LEGACY_RESOURCE_ID = "GamePack2";
        public const string GAMEPACK3_LEGACY_RESOURCE_ID = "GamePack3";
        public const string GAMEPACK4_LEGACY_RESOURCE_ID = "GamePack4";
        public const string MEGAPACK_LEGACY_RESOURCE_ID = "MultiGamePack1";

        /// <summary>
        /// These three legacy IDs make up ALL_LEGACY_ONLY_FREE_RESOURCES.
        /// </summary>
        public const string PRACTICE_MODE_LEGACY_RESOURCE_ID = "PracticeMode";
        public const string CUSTOM_CHALLENGE_LEGACY_RESOURCE_ID = "SelectChallenge";
        public const string SIZE_MATTERS_MODE_LEGACY_RESOURCE_ID = "BonusGamePack1";

        /**
         * GAME ITEM ID CONSTS
         */
        public const string GAME_SCROLLING_SILHOUETTES_RESOURCE_ID = "ScrollingSilhouettes";
        public const string GAME_CHASE_THE_NUMBERS_RESOURCE_ID = "ChaseTheNumbers";
        public const string GAME_ANAGRAM_RESOURCE_ID = "Anagram";
        public const string GAME_DIRECTIONS_RESOURCE_ID = "Directions";
        public const string GAME_LABEL_IT_RESOURCE_ID = "LabelIt";
        public const string GAME_LOGIC_TILES_RESOURCE_ID = "LogicTiles";
        public const string GAME_MISSING_TILES_RESOURCE_ID = "MissingTiles";
        public const string GAME_SCULPT_RESOURCE_ID = "Sculpt";
        public const string GAME_SPEED_MATCH_RESOURCE_ID = "SpeedMatch";
        public const string GAME_TOP_VIEW_RESOURCE_ID = "TopView";
        public const string GAME_WHAT_HAS_CHANGED_RESOURCE_ID = "WhatHasChanged";
        public const string GAME_WORD_LENGTH_CHANGED_RESOURCE_ID = "WordLength";

        /**
         * GAME TRAIT CONSTS
         */
        public const string TRAIT_MINIGAME             = "minigame";

        public const string TRAIT_PREMIUM_ONLY         = "premium-game";
        public const string TRAIT_PREMIUM_LEGACY_FREE  = "premium-legacy-free";

        public const string TRAIT_TOKENS_STORE         = "tokens-store";
        public const string TRAIT_FREE_TOKENS          = "free-tokens";
        public const string TRAIT_CURRENCY             = "currency";

        public const string TRAIT_GAMEMODE             = "game-mode";

        public const string TRAIT_LEVEL                = "level";

        /** LEGACY TRAITS **/
        public const string TRAIT_LEGACY_ITEM          = "legacy-item";

        /** ACTION TRAITS **/
        public const string TRAIT_ACTION_REWARD = "action-reward";

        /** GAME REWARD CONSTS **/
        public const string DAILY_REWARDS_DAY_FORMAT = "daily_reward_d{0}";

        /**
         * ZENLALIA GAME MODE CONSTS
         */
        public const string MODE_SINGLE_GAME          = "quick_game";
        /// <summary>
        /// These three strings are what GetPlaySessionTypeName returns and what GetPlaySessionMode
        /// accepts, so editing one affects both directions of the mapping.
        /// </summary>
        public const string MODE_WORKOUT              = "custom_workout";
        public const string MODE_DAILY_BOOST          = "daily_boost";

        /// <summary>
        /// Chosen by GetPlayTimeModeName, which returns untimed only for Relaxed.
        /// </summary>
        public const string TIME_MODE_TIMED           = "timed";
        public const string TIME_MODE_UNTIMED         = "untimed";

        /// <summary>
        /// Chosen by GetPlayInsanityModeName: insane only for Insane, normal otherwise.
        /// </summary>
        public const string DIFFICULTY_TYPE_NORMAL    = "normal";
        public const string DIFFICULTY_TYPE_INSANE    = "insane";

        /**
         * XP ACTION IDS
         **/
        public const string ENERGY_INCREASE_ACTION_ID = "EnergyIncrease";

        /// <summary>
        /// Same value as EXP_FEATURE_ENERGY, so a string comparison can't tell the two apart.
        /// </summary>
        public const string ENERGY_FAKE_RESOURCE_ID   = "energy";

        public const string FORCED_DEVICE_ID_INDEX_KEY = "forced_device_id_index";

        /// <summary>
        /// True gives Timed and false gives Untimed.
        /// </summary>
        public static TimeMode GetTimeMode(bool _isTimed)
        {
            return _isTimed ? TimeMode.Timed : TimeMode.Untimed;
        }

        /// <summary>
        /// Only the two not-available reasons give NotAvailable; every other reason, including any
        /// pass-based one, counts as Available.
        /// </summary>
        public static MinigameAvailability GetAvailabilityByReason(MinigameAvailabilityReason _type)
        {
            switch (_type)
            {
                case MinigameAvailabilityReason.NotAvailablePremiumOnly:
                case MinigameAvailabilityReason.NotAvailable:
                    return MinigameAvailability.NotAvailable;

                default:
                    return MinigameAvailability.Available;
            }
        }

        /// <summary>
        /// DailyBoost and CustomWorkout are composite sessions; QuickGame and any other value fall
        /// through to Single.
        /// </summary>
        public static PlaySessionCardinality GetCardinalityByMode(PlaySessionMode _mode)
        {
            switch (_mode)
            {
                case PlaySessionMode.DailyBoost:
                case PlaySessionMode.CustomWorkout:
                    return PlaySessionCardinality.Composite;

                case PlaySessionMode.QuickGame:
                default:
                    return PlaySessionCardinality.Single;
            }
        }

        /// <summary>
        /// Six reasons waive the energy cost and return 0; any other reason, including an enum
        /// value added later, costs 1 unit.
        /// </summary>
        public static int GetMinigameEnergyCost(MinigameAvailabilityReason _avail)
        {
            switch (_avail)
            {
                case MinigameAvailabilityReason.TempEnergyPass:
                case MinigameAvailabilityReason.MegaCapsule:
                case MinigameAvailabilityReason.TempPremiumPass:
                case MinigameAvailabilityReason.NoEnergyRequired:
                case MinigameAvailabilityReason.FreeTempEnergyPass:
                case MinigameAvailabilityReason.EternalHeart:
                    return 0;

                default:
                    return 1;
            }
        }

        /// <summary>
        /// Lists the four numbered game packs and the mega pack; GamePack0 is not part of this
        /// list.
        /// </summary>
        public static IList<string> ALL_LEGACY_PURCHASE_RESOURCES =>
            new List<string>
            {
                GAMEPACK1_LEGACY_RESOURCE_ID,
                GAMEPACK2_LEGACY_RESOURCE_ID,
                GAMEPACK3_LEGACY_RESOURCE_ID,
                GAMEPACK4_LEGACY_RESOURCE_ID,
                MEGAPACK_LEGACY_RESOURCE_ID
            };

        public static IList<string> ALL_LEGACY_ONLY_FREE_RESOURCES =>
            new List<string>
            {
                PRACTICE_MODE_LEGACY_RESOURCE_ID,
                CUSTOM_CHALLENGE_LEGACY_RESOURCE_ID,
                SIZE_MATTERS_MODE_LEGACY_RESOURCE_ID
            };

        public const string METRIC_FIRST_VERSION = "first_version";

        /// <summary>
        /// Returns the matching mode string, or null for any value outside the three known modes.
        /// </summary>
        public static string GetPlaySessionTypeName(PlaySessionMode _mode)
        {
            switch (_mode)
            {
                case PlaySessionMode.QuickGame:
                    return MODE_SINGLE_GAME;

                case PlaySessionMode.DailyBoost:
                    return MODE_DAILY_BOOST;

                case PlaySessionMode.CustomWorkout:
                    return MODE_WORKOUT;
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on the three mode strings; null or any other string throws
        /// NotSupportedException instead of returning a default.
        /// </summary>
        public static PlaySessionMode GetPlaySessionMode(string _mode)
        {
            switch (_mode)
            {
                case MODE_SINGLE_GAME:
                    return PlaySessionMode.QuickGame;

                case MODE_WORKOUT:
                    return PlaySessionMode.CustomWorkout;

                case MODE_DAILY_BOOST:
                    return PlaySessionMode.DailyBoost;
            }

            // Reached only when no case matched; a null input shows as empty quotes in the
            // message.
            throw new NotSupportedException("Game mode '"+_mode+"' is not supported.");
        }

        /// <summary>
        /// Relaxed is the only untimed type; SkillBased and Insane both give 'timed'.
        /// </summary>
        public static string GetPlayTimeModeName(PlayDifficultyType _type)
        {
            return _type == PlayDifficultyType.Relaxed ? TIME_MODE_UNTIMED : TIME_MODE_TIMED;
        }

        /// <summary>
        /// Same Relaxed-only rule as GetPlayTimeModeName, returning the enum instead of the string,
        /// so the two must change together.
        /// </summary>
        public static TimeMode GetPlayTimeMode(PlayDifficultyType _type)
        {
            return _type == PlayDifficultyType.Relaxed ? TimeMode.Untimed : TimeMode.Timed;
        }

        /// <summary>
        /// Relaxed and SkillBased both give 'normal'; only Insane gives 'insane'.
        /// </summary>
        public static string GetPlayInsanityModeName(PlayDifficultyType _type)
        {
            return _type == PlayDifficultyType.Insane ? DIFFICULTY_TYPE_INSANE : DIFFICULTY_TYPE_NORMAL;
        }

        /// <summary>
        /// Example: 'Anagram' gives 'TryGame_Anagram'; the input isn't checked, so null gives the
        /// bare prefix.
        /// </summary>
        public static string GetTryGameResourceID(string _minigameResourceID)
        {
            return TRYGAME_PREFIX_RESOURCE_ID + _minigameResourceID;
        }

        /// <summary>
        /// Example: day 3 gives 'daily_reward_d3'; the number is written as is, with no range check
        /// or padding.
        /// </summary>
        public static string GetDailyRewardVarID(int _day)
        {
            return string.Format(DAILY_REWARDS_DAY_FORMAT, _day);
        }

        /// <summary>
        /// SkillBased maps to TimedMode; any type other than the three listed throws
        /// ArgumentException.
        /// </summary>
        public static GameFeature GetFeatureByGameMode(PlayDifficultyType _type)
        {
            switch (_type)
            {
                case PlayDifficultyType.SkillBased:
                    return GameFeature.TimedMode;

                case PlayDifficultyType.Relaxed:
                    return GameFeature.RelaxedMode;

                case PlayDifficultyType.Insane:
                    return GameFeature.InsaneMode;

                default:
                    throw new ArgumentException("Cannot find associated difficulty type for game mode '"+_type);
            }
        }

        /// <summary>
        /// Only PremiumContent and RelaxedMode have translated names; every other feature,
        /// including TimedMode and InsaneMode, gives an empty string.
        /// </summary>
        public static string GetFeatureName(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.PremiumContent:
                    return TextManager.Translate("premium_access_voucher_name");

                case GameFeature.RelaxedMode:
                    return TextManager.Translate("relaxed_mode_voucher_name");

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Lists the three modes the name helpers handle; a new PlaySessionMode needs adding here
        /// and in both helpers for names to round-trip.
        /// </summary>
        public static IList<PlaySessionMode> AllPlaySessionModes =>
            new List<PlaySessionMode>
            {
                PlaySessionMode.QuickGame,
                PlaySessionMode.DailyBoost,
                PlaySessionMode.CustomWorkout
            };

        public static IList<EnergyConsumptionMode> AllEnergyModes =>
            new List<EnergyConsumptionMode>
            {
                EnergyConsumptionMode.EnergyFree,
                EnergyConsumptionMode.EnergyConsuming
            };

        /// <summary>
        /// The two values that GetTimeMode and GetPlayTimeMode can return.
        /// </summary>
        public static IList<TimeMode> AllTimeModes =>
            new List<TimeMode>
            {
                TimeMode.Timed,
                TimeMode.Untimed
            };

        /// <summary>
        /// Only RelaxedMode and PremiumContent have vouchers; any other feature returns null.
        /// </summary>
        public static string GetVoucherResourceByFeature(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.RelaxedMode:
                    return RELAXED_VOUCHER_RESOURCE_ID;

                case GameFeature.PremiumContent:
                    return PREMIUM_VOUCHER_RESOURCE_ID;
            }

            return null;
        }

        /// <summary>
        /// Inverse of GetVoucherResourceByFeature for the same two IDs; anything else, including
        /// null or a formatted specific voucher ID, throws ArgumentException.
        /// </summary>
        public static GameFeature GetFeatureByVoucherResource(string _resource)
        {
            switch(_resource)
            {
                case RELAXED_VOUCHER_RESOURCE_ID:
                    return GameFeature.RelaxedMode;

                case PREMIUM_VOUCHER_RESOURCE_ID:
                    return GameFeature.PremiumContent;
            }

            throw new ArgumentException("Invalid voucher resource: "+_resource);
        }
    }

}
