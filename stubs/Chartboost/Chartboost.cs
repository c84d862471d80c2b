// Stand-in for the Chartboost ads SDK: no ad is ever available; a show request answers with a failed load (NoAdFound).
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		public static event Action<bool> didInitialize;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation> willDisplayVideo;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;

		/// <summary>
		/// This stub's CBExternal calls this on every show request, so each show ends in a
		/// NoAdFound load failure; the real SDK raises it only when loading fails.
		/// </summary>
		internal static void FailInterstitial(CBLocation _location)
		{
			var handler = didFailToLoadInterstitial;
			if(handler != null) { handler(_location, CBImpressionError.NoAdFound); }
		}

		internal static void FailRewardedVideo(CBLocation _location)
		{
			var handler = didFailToLoadRewardedVideo;
			if(handler != null) { handler(_location, CBImpressionError.NoAdFound); }
		}
	}
}
