/*
 * Gathers the string keys for ad networks, ad types, serialized fields and show results. Also
 * provides a list of all network keys, built on first use, and maps an AdType to its serialized
 * name.
 */
using System.Collections.Generic;

namespace ValleRia.Ads
{
	public static class AdNetworkConsts
	{
		public const string NetworkChartboost = "chartboost";
		public const string NetworkRevmob = "revmob";
		public const string NetworkIAD = "iad";
		public const string NetworkUnityAds = "unity_ads";
		public const string NetworkVungle = "vungle";
		public const string NetworkAdColony = "ad_colony";
		public const string NetworkSupersonic = "supersonic";
		public const string NetworkTapjoy = "tapjoy";
		public const string NetworkW3i = "w3i";
		public const string NetworkApplifier = "applifier";
		public const string NetworkAppCircle = "appcircle";
		public const string NetworkPlayhaven = "playhaven";
		public const string NetworkKiip = "kiip";
		public const string NetworkMillenial = "millenial";
		public const string NetworkWindowsStore = "windows_store";
		public const string NetworkFyber = "fyber";
		public const string NetworkPollfish = "pollfish";

		private static IList<string> allNetworks;
		public static IList<string> AllNetworks {
			get {
				// Built on the first read and reused after that, so all callers share one list
				// holding the seventeen network keys in declaration order.
				if (allNetworks == null)
				{
					allNetworks = new List<string>{
						NetworkChartboost,
						NetworkRevmob,
						NetworkIAD,
						NetworkUnityAds,
						NetworkVungle,
						NetworkAdColony,
						NetworkSupersonic,
						NetworkTapjoy,
						NetworkW3i,
						NetworkApplifier,
						NetworkAppCircle,
						NetworkPlayhaven,
						NetworkKiip,
						NetworkMillenial,	
						NetworkWindowsStore,
						NetworkFyber,
						NetworkPollfish
					};
				}
				return allNetworks;
			}
		}

		/// These constants are only used in serialization for saving data to the device
		public const string AdTypeNameInterstitial = "interstitial";
		public const string AdTypeNameBanner = "banner";
		public const string AdTypeNameVideo = "video";
		public const string AdTypeNameRewardedVideo = "rewarded_video";


		public const string Placement = "placement";
		/// <summary>
		/// The Network key's stored string is "manager", so data written under it must be read back
		/// with this constant rather than a retyped "network".
		/// </summary>
		public const string Network = "manager";
		public const string Params = "params";

		/// serialization constants used in history storage
		public const string AdHistoryParam_shownList = "shownList";
		public const string AdHistoryParam_attemptID = "attempID";
		public const string AdHistoryParam_lastShownDate = "last_shown_date";
		public const string AdHistoryParam_networks = "networks";
		public const string AdHistoryParam_resuts = "results";
		public const string AdHistoryParam_retries = "retries";

		/// <summary>
		/// Maps the four known ad types to their serialized names, so AdType.AdTypeRewardedVideo
		/// gives "rewarded_video". Any other value falls to the default branch and returns null, so
		/// serializing callers must handle a null name.
		/// </summary>
		public static string GetAdTypeName(AdType _type)
		{
			switch(_type)
			{
				case AdType.AdTypeInterstitial:
					return AdTypeNameInterstitial;
				case AdType.AdTypeBanner:
					return AdTypeNameBanner;
				case AdType.AdTypeVideo:
					return AdTypeNameVideo;
				case AdType.AdTypeRewardedVideo:
					return AdTypeNameRewardedVideo;
				default:
					return null;
			}
		}

		/// <summary>
		/// Names for the outcome of an attempt to show an ad.
		/// </summary>
		public const string AdSuccess = "ad_success";
		public const string AdFailure = "ad_failure";
		public const string NetworkShowAdResult = "ad_result";

		//Banner Params
		public const string BannerPlacementParam = "banner_placement";
		/// <summary>
		/// Values paired with the banner_placement key to put a banner at the top or bottom of the
		/// screen.
		/// </summary>
		public const string BannerPlacementValueTop = "top";
		public const string BannerPlacementValueBottom = "bottom";

	}
}
