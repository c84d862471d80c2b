/// <summary>
/// Holds token event identifiers as static readonly strings, so callers refer to a field instead of
/// retyping a literal. Most values equal their field names, but RETENTION_DAY_X and
/// MORE_GAMES_GAME_FORMAT hold prefixes. Appending "1" to RETENTION_DAY_X gives the same string as
/// RETENTION_DAY1. Because these are readonly fields and not const, they cannot be used as switch
/// case labels or attribute arguments, but they can still be compared with ==.
/// </summary>
public static class TokenEvents//static so we can validate at compile-time
{
    public static readonly string CHALLENGE_SESSION_GAME = "CHALLENGE_SESSION_GAME";
    public static readonly string PRACTICE_SESSION = "PRACTICE_SESSION";
    public static readonly string FLAWLESS = "FLAWLESS";
    public static readonly string BONUS1 = "BONUS1";
    public static readonly string BONUS2 = "BONUS2";
    public static readonly string BONUS3 = "BONUS3";
    public static readonly string BONUS4 = "BONUS4";
    public static readonly string BONUS5 = "BONUS5";
    public static readonly string INSANE_ROUNDS_MID = "INSANE_ROUNDS_MID";
    public static readonly string INSANE_ROUNDS_HIGH = "INSANE_ROUNDS_HIGH";
    public static readonly string RETENTION_DAY_X = "RETENTION_DAY";
    public static readonly string FB_SHARE = "FB_SHARE";
    public static readonly string TELL_A_FRIEND = "TELL_A_FRIEND";

    public static readonly string RETENTION_DAY1 = "RETENTION_DAY1";
    public static readonly string RETENTION_DAY2 = "RETENTION_DAY2";
    public static readonly string RETENTION_DAY3 = "RETENTION_DAY3";
    public static readonly string RETENTION_DAY4 = "RETENTION_DAY4";
    public static readonly string RETENTION_DAY5 = "RETENTION_DAY5";
    public static readonly string RETENTION_DAY6 = "RETENTION_DAY6";
    public static readonly string RETENTION_DAY7 = "RETENTION_DAY7";
    public static readonly string FB_LIKE = "FB_LIKE";
    public static readonly string TWITTER_FOLLOW = "TWITTER_FOLLOW";
    public static readonly string RATE_GAME = "RATE_GAME";
    public static readonly string MORE_GAMES_GAME_FORMAT = "MORE_GAMES_GAME_";
    public static readonly string FEEDBACK_SURVEY = "FEEDBACK_SURVEY";
    public static readonly string WATCH_CREDITS = "WATCH_CREDITS";
    public static readonly string TRY_MINI_GAME = "TRY_MINI_GAME";
}
