/*
 * Holds version strings in major.minor.patch form that mark the bounds of version ranges for
 * features and policies. As strings, they order correctly only when compared part by part as
 * numbers; ordinal string comparison would put "2.10.0" before "2.8.0".
 */
namespace ZENLALIA
{
    public static class VersionConsts
    {
        public const string MIN_VERSION_ZENLALIA_V1 = "1.0.0";
        public const string MAX_VERSION_ZENLALIA_V1 = "1.5.0";
        public const string MIN_VERSION_ZENLALIA_V2 = "2.0.0";

        public const string MAX_VERSION_TO_NOTIFY_ABOUT_DAILY_BOOST_FB_POLICY = "2.0.2";

        public const string MAX_VER_TO_NOT_ASK_FB_EMAIL = "2.0.3";

        public const string MIN_VER_TO_GIVE_STATS_GIFT = "2.0.0";

        public const string MAX_VER_TO_GIVE_STATS_GIFT = "2.0.4";

        public const string MAX_FIRST_VER_TO_GIVE_NEW_PREMIUM_GAMES_FOR_FREE = "2.0.6";
        
        public const string MIN_FIRST_VERSION_FOR_DEVICE_RANDOM_UUID = "2.4.0";
        
        public const string MIN_FIRST_VERSION_FOR_PREMIUM_GAME_LIST_V2 = "2.6.0";

        public const string MIN_VERSION_WITH_TOTAL_LUCKY_SPINS = "2.8.0";
    }
}
