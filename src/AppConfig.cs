/*
 * Holds the app's build-time settings as constants: identity and display name, ad, analytics,
 * social, push and licensing keys, the location of a vars file, and file-hash settings. One value,
 * the game server address, is read from the process environment at run time. The four token flags
 * are getters that each return false.
 */
using Brimenex.Utilities;

public static class AppConfig {
    /// <summary>
    /// Account specific game application Id
    /// </summary>
    public const string ZENLALIA_APP_ID = "com.example.brainpuzzle";
    /// <summary>
    /// Being const, these values are compiled into each assembly that reads them, so changing one
    /// means rebuilding those assemblies as well.
    /// </summary>
    public const string VUNGLE_ID = "YOUR_VUNGLE_APP_ID";
    public const string SUPERSONIC_ID = "YOUR_SUPERSONIC_APP_KEY";
    public const string UNITY_ADS_ID = "YOUR_UNITY_ADS_GAME_ID";
    public const bool ENABLE_CLOUD_AUTH = false;

    /// <summary>
    /// Account specific Application Name aka Display Name
    /// </summary>
    public const string ZENLALIA_APP_NAME = "A Clockwork Brain";

    /// <summary>
    /// Account specific Luminus Game Id
    /// </summary>
    public const string ZENLALIA_BRIMENEX_GAME_ID = "YOUR_LUMINUS_GAME_ID";

    public const string ZENLALIA_FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    /// <summary>
    /// VARS_PATH ends with a slash, so joining it to VARS_FILE by plain concatenation gives
    /// "Assets/Resources/Common/dat/vars.xml".
    /// </summary>
    public const string VARS_PATH = "Assets/Resources/Common/dat/";
    public const string VARS_FILE = "vars.xml";
    public const string GOOGLE_URL = "https://www.google.com";
    public const string DELTADNA_COLLECT_URL = "https://collect-placeholder.deltadna.net/collect/api";
    public const string DELTADNA_ENGAGE_URL = "https://engage-placeholder.deltadna.net";
    public const string DELTADNA_KEY = "YOUR_DELTADNA_ENVIRONMENT_KEY";
    /// <summary>
    /// The game server's address, a setting (environment variable ZENLALIA_SERVER_URL) that points
    /// at this machine unless set.
    /// </summary>
    public static string LUMINUS_SERVER_URL {
        // The variable is re-read on every access, with nothing cached, so a change to the process
        // environment shows on the next read. The fallback applies only when the variable is
        // unset, not when it is set to any value.
        get { return System.Environment.GetEnvironmentVariable("ZENLALIA_SERVER_URL") ?? "http://127.0.0.1:8787/"; }
    }
    public const string GOOGLE_PUSH_API_KEY = "YOUR_GOOGLE_PUSH_API_KEY";
    public const string ZENLALIA_GOOGLE_LICENSING_KEY = "YOUR_GOOGLE_LICENSING_PUBLIC_KEY";
    public const string ZENLALIA_GOOGLE_PROJECT_NUMBER = "YOUR_GOOGLE_PROJECT_NUMBER";
    public const string CHARTBOOST_ID = "YOUR_CHARTBOOST_APP_ID";
    public const string CHARTBOOST_SIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
    public const string AD_COLONY_ID = "YOUR_ADCOLONY_APP_ID";
    public const string AD_COLONY_ZONE_TOKEN_REWARD = "YOUR_ADCOLONY_ZONE_TOKEN_REWARD";
    public const string AD_COLONY_ZONE_ENERGY_REWARD = "YOUR_ADCOLONY_ZONE_ENERGY_REWARD";
    public const string AD_COLONY_ZONE_RELAXED_MODE_REWARD = "YOUR_ADCOLONY_ZONE_RELAXED_MODE_REWARD";
    public const string AD_COLONY_ZONE_EXTRA_DAILY_REWARD = "YOUR_ADCOLONY_ZONE_EXTRA_DAILY_REWARD";
    public const string AD_COLONY_ZONE_QUICK_GAME_MENU_VIDEO = "YOUR_ADCOLONY_ZONE_QUICK_GAME_MENU_VIDEO";
    public const string AD_COLONY_ZONE_FORCED_ENERGY_REWARD = "YOUR_ADCOLONY_ZONE_FORCED_ENERGY_REWARD";
    public const string AD_COLONY_ZONE_LUCKY_SPIN_REWARD = "YOUR_ADCOLONY_ZONE_LUCKY_SPIN_REWARD";
    public const string FLURRY_KEY = "YOUR_FLURRY_API_KEY";
    public const string HOCKEYAPP_KEY = "YOUR_HOCKEYAPP_APP_ID";
    /// <summary>
    /// Has the same text as ZENLALIA_GOOGLE_PROJECT_NUMBER but is a separate constant, so editing
    /// one leaves the other unchanged.
    /// </summary>
    public const string PUSH_NOTIFICATIONS_TOKEN_CONFIG = "YOUR_GOOGLE_PROJECT_NUMBER";

    /// <summary>
    /// Unlike the const fields, these flags are property getters, so callers get their values at
    /// run time.
    /// </summary>
    public static bool LuminusOfflineOnly {
        get {
            return false;
        }
    }


    public static bool UseRandomLuminusToken {
        get {
            return false;
        }
    }


    public static bool UseFixedLuminusToken {
        get {
            return false;
        }
    }


    public static bool UseLuminusTokenFromList {
        get {
            return false;
        }
    }
#region Hashfile
    public static readonly byte[] FILE_HASH_KEY = new byte[] {0x00,0x01,0x02,0x03,0x04,0x05};
    /// <summary>
    /// FILE_HASH_KEY and this hash type together make up the file-hashing settings.
    /// </summary>
    public static readonly HashUtils.HashType FILE_HASH_TYPE = HashUtils.HashType.SHA256;
#endregion
}
