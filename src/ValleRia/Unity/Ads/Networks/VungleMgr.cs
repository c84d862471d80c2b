/*
 * Connects the shared ad system to the Vungle SDK. The constructor puts the single app ID into the
 * key slot for the current platform, leaves the other slots empty, initialises the SDK and
 * subscribes to three SDK events. Availability and showing ignore the placement and ask the SDK
 * whether any ad is available. The SDK events carry no placement, so the placement of the latest
 * show is kept in m_lastPlacement and used for every report. When an ad finishes, it is always
 * reported as closed, and it is credited with GetReward only when the SDK flags a completed view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ValleRia.Core;
using ValleRia.Application;

namespace ValleRia.Unity.Ads.Networks
{
	using Ads = ValleRia.Ads;

	/// <summary>
	/// Controls integration with Vungle network.
	/// Manages ad-specific things like setting up listeners and configs, 
	/// pinging the ad network for ads, taking decisions about availability etc.
	/// </summary>
	public class VungleMgr : ValleRia.Ads.AbstractAdNetworkMgr
	{
#region CONSTANTS
        /// Look these up in UnityEditor (project services / ads / zone editor)
        private const string kUnityPlacementTypeInterstitial = "pictureZone"; 
        private const string kUnityPlacementTypeVideo = "defaultVideoAndPictureZone";
        private const string kUnityPlacementTypeRewardedVideo = "rewardedVideoZone";
#endregion

#region MEMBER_VARS
		/// Stores last placement
		private Ads.AdPlacement m_lastPlacement;
#endregion

#region CREATION
		public VungleMgr (string _appID) : base("vungle")
		{
			// Each key starts empty, and only the current platform's key is filled, so Vungle.init
			// receives an ID for that platform alone.
			string androidKey = string.Empty;
			string iOSKey = string.Empty;
			string wpKey = string.Empty;
			
			// Init with the app IDs
			switch (SW.CurrentPlatform)
			{
			// On platforms not listed here, every key stays empty when the SDK is initialised.
			case PlatformConsts.Platform.IOS:
				iOSKey = _appID;
				break;
				
			case PlatformConsts.Platform.ANDROID:
				androidKey = _appID;
				break;
				
			case PlatformConsts.Platform.WINDOWS_PHONE:
				wpKey = _appID;
				break;
			}
			
			m_lastPlacement = null;

            SW.Logger.Debug("VungleMgr initialized with androidKey: " + _appID + ", iOSKey:" + iOSKey);
			// The handlers are attached right after init, so their order follows the constructor's
			// sequence.
			Vungle.init (androidKey, iOSKey, wpKey);

			AddListeners ();
		}

		private void AddListeners()
		{
			// The static events get one set of handlers per constructed manager.
			Vungle.onAdStartedEvent			+= OnAdStarted;
			Vungle.adPlayableEvent			+= OnAdPlayable;
			Vungle.onAdFinishedEvent		+= OnAdFinishedEvent;
		}
#endregion

#region SHOWING
        public override void CacheAd(ValleRia.Ads.NetworkConfigForPlacement _config)
        {
        }

        /// <summary>
        /// The answer is the same for every placement and ad type, because the SDK is asked without
        /// any placement.
        /// </summary>
        public override bool HasAvailableAd (ValleRia.Ads.NetworkConfigForPlacement _config)
		{
            return Vungle.isAdvertAvailable();
		}

        /// <summary>
        /// Only video and interstitial types reach ShowAnyAd. Other types produce no show and no
        /// report.
        /// </summary>
        protected override void DoShowAd(ValleRia.Ads.NetworkConfigForPlacement _config)
		{
			switch (_config.Placement.AdType)
			{
			case Ads.AdType.AdTypeVideo:
			case Ads.AdType.AdTypeInterstitial:
				ShowAnyAd(_config, false);
				break;

			default:
				break;
			}
		}

        protected override void DoShowRewardedVideo(ValleRia.Ads.NetworkConfigForPlacement _config, string _rewardID)
		{
			SW.Logger.Info("VungleAds attempting to show rewarded video at " + _config.Placement.PlacementID);
            ShowAnyAd(_config, _config.AdType == Ads.AdType.AdTypeRewardedVideo);
		}

		#region SHOWING_ADS
        /// <summary>
        /// The placement is stored before the availability check, so the start and finish events
        /// that follow report against it.
        /// </summary>
        private void ShowAnyAd(Ads.NetworkConfigForPlacement _config, bool _rewarded)
        {
            m_lastPlacement = _config.Placement;
            SW.Logger.Info("Keeping the last placement: " + m_lastPlacement);

            Ads.AdPlacement placement = _config.Placement;

            SW.Logger.Info("VungleAds attempting to show at " + placement.PlacementID + ", adType: " + placement.AdType);

			// check availability
            if (Vungle.isAdvertAvailable())
            {
				// play the ad (show)
				Vungle.playAd(false, string.Empty, 6);
            }
            else
            {
                SW.Logger.Warning("VungleAds ShowAd: Not ready to show ad.");
                // An unavailable ad is reported at once, against the requested placement.
                HandleAdNotShown(placement.PlacementID);
            }
        }

        public override IList<Ads.AdType> SupportedAdTypes
		{
			get
			{
				// Interstitial is not listed, although DoShowAd forwards interstitial placements
				// to the same show path.
				return new List<Ads.AdType>{Ads.AdType.AdTypeVideo, Ads.AdType.AdTypeRewardedVideo};
			}
		}
		#endregion
#endregion

#region EVENT_HANDLING
		/// <summary>
		/// The start is reported against the stored placement, so a show must have run first.
		/// </summary>
		private void OnAdStarted()
		{
			HandleVideoAdStarted(m_lastPlacement.PlacementID);
		}

		/// <summary>
		/// Called only from OnAdFinishedEvent, after the close has been reported.
		/// </summary>
		private void OnAdCompleteSuccess()
		{
			HandleVideoAdCompletedSuccessfully (m_lastPlacement.PlacementID, GetReward (m_lastPlacement.PlacementID));
		}

		private void OnAdPlayable(bool _available)
		{
			SW.Logger.Warning(string.Format ("VungleAds OndAdPlayable : {0}", _available ));
		}
		
		private void OnAdViewEvent(double _watchedDurMS, double _totalDurMS)
		{
			SW.Logger.Warning("VungleAds OnVideoViewEvent watched: " + _watchedDurMS + "/" + _totalDurMS + "ms");
		}
		
		/// <summary>
		/// The close is reported first, then the credit for a completed view, then the watched and
		/// total durations are logged.
		/// </summary>
		private void OnAdFinishedEvent(AdFinishedEventArgs _args)
		{
			HandleVideoAdClosed(m_lastPlacement.PlacementID);

			// For an incomplete view, only the close is reported and no reward is given.
			if (_args.IsCompletedView)
			{
				OnAdCompleteSuccess();
			}

			OnAdViewEvent(_args.TimeWatched, _args.TotalDuration);
		}
#endregion
	}
}
