/*
 * Maps platform and store-market enum values to the lowercase string names defined alongside them.
 * Two switch-based lookups do the conversion, and neither throws: every value without its own case
 * falls through to a catch-all name, including numbers cast into the enums that match no member.
 */
namespace ValleRia.Application
{
	public class PlatformConsts
	{
		public enum Platform
		{
			UNKNOWN = 0,
			IOS = 1,
			ANDROID = 2,
			WINDOWS_PHONE = 3,
			BLACKBERRY = 4,
			WINDOWS = 5,
			MAC = 6,
			LINUX = 7,
			WEB = 8
		}

		public const string UNKNOWN       = "unknown";
		public const string IOS           = "ios";
		public const string ANDROID       = "android";
		public const string WINDOWS_PHONE = "wp8";
		public const string WINDOWS       = "windows";
		public const string MAC           = "mac";
		public const string LINUX         = "linux";
		public const string WEB           = "web";


		public enum PlatformMarket
		{
			UNKNOWN = 0,
			APPLE = 1,
			GOOGLE_PLAY = 2,
			AMAZON = 3,
			SAMSUNG = 4,
			WINDOWS_STORE = 5,
			MAC_APP_STORE = 6,
			WINDOWS = 7,
			MAC = 8,
			LINUX = 9
		}

		public const string APPLE_APP_STORE = "app_store";
		public const string GOOGLE_PLAY     = "google_play";
		public const string AMAZON_STORE    = "amazon";
		public const string SAMSUNG_STORE   = "samsung_apps";
		public const string WINDOWS_STORE   = "windows_store";
		public const string MAC_APP_STORE   = "mac_app_store";

		public const string NO_STORE        = "no_store";


		/// <summary>
		/// Returns the name constant for a platform. BLACKBERRY has no string constant, so it,
		/// UNKNOWN and any undefined value all yield "unknown". Example: Platform.WINDOWS_PHONE (3)
		/// gives "wp8".
		/// </summary>
		public static string GetPlatformName(Platform _platform)
		{
			switch (_platform)
			{
				case Platform.IOS:
					return PlatformConsts.IOS;
				case Platform.ANDROID:
					return PlatformConsts.ANDROID;
				case Platform.WINDOWS_PHONE:
					return PlatformConsts.WINDOWS_PHONE;
				case Platform.WINDOWS:
					return PlatformConsts.WINDOWS;
				case Platform.MAC:
					return PlatformConsts.MAC;
				case Platform.LINUX:
					return PlatformConsts.LINUX;
				case Platform.WEB:
					return PlatformConsts.WEB;
				default:
					return PlatformConsts.UNKNOWN;
			}
		}

		/// <summary>
		/// Only the six store markets have names. UNKNOWN, the desktop markets WINDOWS, MAC and
		/// LINUX, and any cast value outside the enum return "no_store". So PlatformMarket.MAC (8)
		/// gives "no_store", while MAC_APP_STORE (6) gives "mac_app_store".
		/// </summary>
		public static string GetPlatformMarketName(PlatformMarket _market)
		{
			switch (_market)
			{
				case PlatformConsts.PlatformMarket.APPLE:
					return APPLE_APP_STORE;
				case PlatformConsts.PlatformMarket.GOOGLE_PLAY:
					return GOOGLE_PLAY;
				case PlatformConsts.PlatformMarket.AMAZON:
					return AMAZON_STORE;
				case PlatformConsts.PlatformMarket.SAMSUNG:
					return SAMSUNG_STORE;
				case PlatformConsts.PlatformMarket.WINDOWS_STORE:
					return WINDOWS_STORE;
				case PlatformConsts.PlatformMarket.MAC_APP_STORE:
					return MAC_APP_STORE;
				case PlatformMarket.UNKNOWN:
				case PlatformMarket.WINDOWS:
				case PlatformMarket.MAC:
				case PlatformMarket.LINUX:
				default:
					return NO_STORE;
			}
		}
	}
}
