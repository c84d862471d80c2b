/*
 * Collects the advertising placement names as string constants, so ad requests and rewards can
 * refer to one shared name per placement.
 */
namespace ZENLALIA
{
    /// <summary>
    /// Advertising constants.
    /// </summary>
    public static class AdConsts
    {
        /// <summary>
        /// A constant's value does not always repeat its name: kPlacementDailyReward holds
        /// "ExtraDailyReward" and kPlacementForcedEnergyReward holds "ForcedVideoEnergyReward", so
        /// search by the string value when tracing a placement.
        /// </summary>
        public const string kPlacementMainMenu = "MainMenu";
        public const string kPlacementQuickGameMenuInterstitials = "QuickGameMenuInterstitial";
        public const string kPlacementQuickGameMenuVideo = "QuickGameMenuVideo";
        public const string kPlacementForcedEnergyReward = "ForcedVideoEnergyReward";
        public const string kPlacementResults_SingleGame = "ResultsSingleGame";
        public const string kPlacementResults_WorkoutInProgress = "ResultsWorkoutInProgress";
        public const string kPlacementResults_WorkoutComplete = "ResultsWorkoutComplete";
        public const string kPlacementEnergyReward = "EnergyReward";
        public const string kPlacementTokenReward = "TokenReward";
        public const string kPlacementRelaxedModeReward = "RelaxedModeReward";
        public const string kPlacementDailyReward = "ExtraDailyReward";
        public const string kPlacementLuckySpinReward = "LuckySpinReward";
    }
}
