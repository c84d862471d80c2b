// Stand-in for the Chartboost ads SDK: the calls to the native side; nothing is ever cached, so each request fails to load.
namespace ChartboostSDK
{
	public static class CBExternal
	{
		public static void cacheInterstitial(CBLocation location)
		{
			Chartboost.FailInterstitial(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Chartboost.FailRewardedVideo(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return false;
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return false;
		}

		public static void showInterstitial(CBLocation location)
		{
			Chartboost.FailInterstitial(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Chartboost.FailRewardedVideo(location);
		}
	}
}
