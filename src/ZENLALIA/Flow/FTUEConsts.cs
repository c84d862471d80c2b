namespace ZENLALIA.Flow
{
    using System.Collections.Generic;   
    using ZENLALIA.Perks;

    public static class FTUEConsts
    {
        public const int GameToPlayInRelaxedMode = 4;

        /// <summary>
        /// The game's index when user will reach maximum level for levelup reward
        /// </summary>
        public const int MaxGamesPlayedForLevel2Reward = 4;


        /// <summary>
        /// Now when we show a first tooltip type 1 we limit users to only one tooltip at a time, so that's a const for
        /// that limit. 
        /// </summary>
        public const int GameToShowTooltip = 1;

        /// <summary>
        /// Two separate account prompts, one after 9 games played and one after 30.
        /// </summary>
        public const int MinGamesPlayedToPromptCreateAccount1 = 9;
        public const int MinGamesPlayedToPromptCreateAccount2 = 30;

        /// <summary>
        /// How many levels user must progress before we prompt him to rate the app.
        /// </summary>
        public const int MinLevelToPromptRateApp = 3;

        /// <summary>
        /// The minimum level to reach for users to get their first level reward
        /// </summary>
        public const int FirstLevelUp = 2;

        /// <summary>
        /// The ID of Petbot perk for the starter kit for new users
        /// </summary>
        public const string TUTORIAL_PETBOT_ID = "TimeExtraSecondsEnd";

        /// <summary>
        /// The ID of Petbot perk for the starter kit for new users
        /// </summary>
        public static string TUTORIAL_PETBOT_FULL_ID 
        { 
            get 
            { 
                // The full perk name for rank 1 of TUTORIAL_PETBOT_ID. It is rebuilt on every
                // read.
                return PerkUtils.GetPerkNameByRank(FTUEConsts.TUTORIAL_PETBOT_ID, 1); 
            } 
        } 

        /// <summary>
        /// Gets the guided minigames.
        /// </summary>
        /// <value>The guided minigames.</value>
        public static IList<string> GuidedMinigames
        {
            get
            {
                // Builds a new list on each read, so changes to the returned list never alter the
                // guided set. The order is fixed as listed.
                return new List<string> 
                { 
                    "Solo", "SpeedMatch", 
                    "Anagram", "TopView" 
                };
            }
        }        

        /// <summary>
        /// The minimum games played to show lucky spin button was lucky spin was enable
        /// </summary>
        public const int MinGamesToShowLuckySpinButton = 4;

        /// <summary>
        /// Minimum games played for notification permission prompt 1
        /// </summary>
        public const int MinGamesPlayedForNotificationPrompt1 = 6;

        /// <summary>
        /// Minimum games played for notification permission prompt 2
        /// </summary>
        public const int MinGamesPlayedForNotificationPrompt2 = 10;


        /// <summary>
        /// Total guided minigames.
        /// </summary>
        /// <value>The total guided minigames.</value>
        public static int TotalGuidedMinigames
        {
            get
            {
                // Builds the list only to count it, and it is always 4. Adding a name to
                // GuidedMinigames changes this count too.
                return FTUEConsts.GuidedMinigames.Count;
            }
        }
    }
}
