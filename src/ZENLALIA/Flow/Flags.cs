/*
 * Groups flag keys into nested static classes for prompts, upsells and notifications. The upsell
 * keys are composite format strings that need an argument before use.
 */
namespace ZENLALIA.Flow
{
    public static class Flags
    {
        public static class Prompts
        {
            public const string kTryDailyBoostFirstTime = "prompt_try_dailyboost_first";
            public const string kShowAccountRewardFirstTime = "show_fb_reward_first_time";
            public const string kShowSurveyPrompt = "show_survey_prompt";
        }

        public static class Upsells
        {
            /// <summary>
            /// With string.Format and an argument of 3 this yields
            /// "petbot_promo_unlock_next_level_3", giving a separate key for each argument value.
            /// </summary>
            public const string kPetbotPromoUnlockNextLevelFormat = "petbot_promo_unlock_next_level_{0}";
            public const string kPetbotPromoUnlockLaterFormat = "petbot_promo_unlock_later_{0}";
            public const string kTimesEnergyReachedZeroFormat = "times_energy_reached_zero_{0}";
        }

        public static class Notifications
        {
            public const string kSuggestSyncingForPurchases = "suggest_syncing_for_purchases";
            public const string kSuggestSyncingForSubscriptions = "suggest_syncing_for_subscriptions";
        }
    }
}
