// Stand-in for the Chartboost ads SDK: the calls to the native side; no ad ever arrives, so a cache request stays unanswered and a show request fails to load.
namespace ChartboostSDK
{
	public static class CBExternal
	{
		/// <summary>The request goes nowhere: no ad arrives, so no cache event ever follows.</summary>
		public static void cacheInterstitial(CBLocation location)
		{
		}

		/// <summary>The request goes nowhere: no ad arrives, so no cache event ever follows.</summary>
		public static void cacheRewardedVideo(CBLocation location)
		{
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
