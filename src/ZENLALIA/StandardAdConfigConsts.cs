/*
 * Holds key names for standard ad configuration values: networks, odds, limits, skips, delays,
 * session counts and retries.
 */
namespace ZENLALIA
{
    public static class StandardAdConfigConsts
    {
        public const string kNetworks = "networks";
        public const string kDisplayOdds = "display_odds";
        public const string kMaxPerSession = "max_per_session";
        public const string kSkipsBetweenDisplay = "skips_between_display";
        public const string kInitialSkips = "initial_skips";
        /// <summary>
        /// Delay keys come in pairs, one in seconds and one in minutes, for both the minimum and
        /// the initial delay.
        /// </summary>
        public const string kMinDelaySec = "min_delay_sec";
        public const string kMinDelayMin = "min_delay_min";
        public const string kInitialDelaySec = "initial_delay_sec";
        public const string kInitialDelayMin = "initial_delay_min";
        public const string kMinSessions = "min_session";
        public const string kMaxRetries = "max_retries";
    }
}
