/*
 * Provides fixed event-name strings for in-app analytics and a helper that rounds token counts up
 * to a step. The fields hold no changing state; callers read a field and send its value as the
 * event name. GetNextTokensLevelAfter(int) forwards to the two-argument overload with a step of
 * 100. That overload divides in float, takes Mathf.Ceil (the reason UnityEngine is imported) and
 * multiplies back. The two order-string helpers at the end return null whatever the argument.
 */
using UnityEngine;

public static class AnalyticsEvents
{

    //============================================
    // IN-APP EVENTS - deprecated
	public static readonly string zenlaliaAnalytics_PlayFullGame = "PlayFullGame";
	/// <summary>
	/// These are static readonly fields, not const, so their values are read at run time rather
	/// than copied into callers, but they cannot appear in switch case labels or attribute
	/// arguments.
	/// </summary>
	public static readonly string zenlaliaAnalytics_PlayPractice = "PlayPracticeGame";
	public static readonly string zenlaliaAnalytics_FullGameStarted = "FullGameStarted";
	public static readonly string zenlaliaAnalytics_PracticeStarted = "PracticeGameStarted";
	public static readonly string zenlaliaAnalytics_GameInitiated = "GameInitiated";
	public static readonly string zenlaliaAnalytics_GameInitiatedInChallenge = "GameInitiatedInChallenge";
	public static readonly string zenlaliaAnalytics_GameComplete = "GameComplete";
	public static readonly string zenlaliaAnalytics_GameCompleteInChallenge = "GameCompleteInChallenge";

    // new IGE events        
    public static readonly string zenlaliaAnalytics_ExitGameDescription  = "ExitGameDescription";
    public static readonly string zenlaliaAnalytics_InGameMenu           = "InGameMenu";
    public static readonly string zenlaliaAnalytics_ExitGame             = "ExitGame";
    public static readonly string zenlaliaAnalytics_ResumeGame           = "ResumeGame";
    public static readonly string zenlaliaAnalytics_RestartGame          = "RestartGame";   
    /// <summary>
    /// Field names and sent values do not always match. TryInPractice sends "TryGameInPractice" and
    /// PlayPractice sends "PlayPracticeGame", so search by value when matching code to reported
    /// events.
    /// </summary>
    public static readonly string zenlaliaAnalytics_TryInPractice        = "TryGameInPractice";   
    public static readonly string zenlaliaAnalytics_TryInDescr           = "TryGameInDescr";   
	public static readonly string zenlaliaAnalytics_TryGameStarted       = "TryGameStarted";
	public static readonly string zenlaliaAnalytics_TryGameNotStarted    = "TryGameNotStarted";
	public static readonly string zenlaliaAnalytics_Info                 = "Info";
	public static readonly string zenlaliaAnalytics_Settings             = "Settings";
	public static readonly string zenlaliaAnalytics_LangChanged          = "LangChanged";
    public static readonly string zenlaliaAnalytics_WordGamesLangChanged = "WordGamesLangChanged";
	public static readonly string zenlaliaAnalytics_Highscores           = "Highscores";
	public static readonly string zenlaliaAnalytics_Stats                = "Stats";
	public static readonly string zenlaliaAnalytics_TellAFriend          = "TellAFriend";
	public static readonly string zenlaliaAnalytics_TellAFriendResult    = "TellAFriendResult";
	public static readonly string zenlaliaAnalytics_ShowGameCenterLeaderboards = "ShowGameCenterLeaderboards";
	public static readonly string zenlaliaAnalytics_ShowGameCenterAchievements = "ShowGameCenterAchievements";
    public static readonly string zenlaliaAnalytics_ShowOpenFeintDashboard     = "ShowOpenFeintDashboard";
    public static readonly string zenlaliaAnalytics_ShowOpenFeintLeaderboards  = "ShowOpenFeintLeaderboards";
    public static readonly string zenlaliaAnalytics_ShowOpenFeintAchievements  = "ShowOpenFeintAchievements";
    public static readonly string zenlaliaAnalytics_ShowTokenInfo              = "ShowTokenInfo";
	public static readonly string zenlaliaAnalytics_SelectPreferredGamingNetwork = "SelectPreferredGamingNetwork";
    public static readonly string zenlaliaAnalytics_MainMenu                     = "MainMenu";
	public static readonly string zenlaliaAnalytics_MoreGames                    = "MoreGames";
	public static readonly string zenlaliaAnalytics_MoreGamesGameClicked         = "MoreGamesGameClicked";
	public static readonly string zenlaliaAnalytics_AboutSprocket                = "AboutSprocket";
	/// <summary>
	/// Addons sends "Upgrades", and the addon-detail fields below send "Upgrade..." names. Renaming
	/// a field leaves the reported name alone, but editing a string changes it.
	/// </summary>
	public static readonly string zenlaliaAnalytics_Addons                       = "Upgrades"; //deprecated
                                                                                          //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsBuyPressed       = "UpgradeDetailsBuyPressed";
                                                                                    //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsShown            = "UpgradeDetails";
                                                                                    //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsTappedInUpgrades = "ShowUpgradeDetails_InUpgrades";
                                                                                     //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsTappedInPractice = "ShowUpgradeDetails_InPractice";
                                                                                     //deprecated                  
	public static readonly string zenlaliaAnalytics_AddonDetailsShowScreenshot   = "UpgradeDetailsScreenshot";
                                                                                     //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsBrowseBtnPressed = "UpgradeDetailsBrowseBtnPressed";
                                                                                     //deprecated
	public static readonly string zenlaliaAnalytics_AddonDetailsExit             = "UpgradeDetailsExit";

    /// <summary> Returns the given token count, rounded up to the closest
    /// multiple of 100.</summary>
    /// <param name="tokens">6345 becomes 6400, 125465 becomes 125500, etc.</param>
    public static int GetNextTokensLevelAfter( int tokens )
    {
        // Example: 6345 / 100 = 63.45, Ceil gives 64, and 64 * 100 = 6400. An exact multiple such
        // as 6400 stays 6400 rather than moving to the next step, and 0 returns 0.
        return GetNextTokensLevelAfter( tokens, 100f );
    }

    /// <summary> Returns the given token count, rounded up to the closest
    /// multiple of stepRange.</summary>        
    public static int GetNextTokensLevelAfter( int tokens, float rangeStep )
    {
        // The division is done in float, which holds integers exactly only up to 16,777,216, so
        // token counts above that can round to a nearby value. Negative counts round toward zero,
        // so -150 / 100 = -1.5 ceils to -1 and returns -100.
        float tks = (tokens / rangeStep);        
        // With another step, 1001 and 250 give 4.004, ceiled to 5, for 1250. rangeStep must be a
        // positive non-zero value for the result to be a multiple of it.
        float outOf = Mathf.Ceil(tks) * rangeStep;                
        return (int)outOf;
    }
    
    /// <summary> Returns null for any premium purchase order.</summary>    
    public static string GetPremiumPurchaseOrderString( int order )
    {
        return null;
    }

    /// <summary> Returns null for any unlock order.</summary>    
    public static string GetFreeUnlockOrderString(int order)
    {
        return null;
    }
}
