/*
 * Connects the shared ad system to Unity Ads. The constructor initialises the SDK only when the
 * platform supports it, and turns on debug mode in test mode. Each placement ID is mapped to a
 * zone name by lowercasing its first character, and that zone is used both for readiness checks
 * and for showing. Every show passes OnAdResult as the result callback. The result is then mapped,
 * through the stored last placement, to the base-class shown, completed, closed or not-shown
 * handlers according to the placement's ad type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Advertisements;

using ValleRia.Core;

namespace ValleRia.Unity.Ads.Networks
{
	using Ads = ValleRia.Ads;

	/// <summary>
	/// Controls integration with Unity network.
	/// Manages ad-specific things like setting up listeners and configs, 
	/// pinging the ad network for ads, taking decisions about availability etc.
	/// </summary>
	public class UnityAdsMgr : ValleRia.Ads.AbstractAdNetworkMgr
	{
#region CONSTANTS
        /// Look these up in UnityEditor (project services / ads / zone editor)
        private const string kUnityPlacementTypeInterstitial = "pictureZone"; 
        /// <summary>
        /// These type-to-zone constants are used only by GetUnityZoneByAdType. Showing and
        /// availability derive zones from placement IDs instead.
        /// </summary>
        private const string kUnityPlacementTypeVideo = "defaultVideoAndPictureZone";
        private const string kUnityPlacementTypeRewardedVideo = "rewardedVideoZone";
#endregion

#region MEMBER_VARS
		/// <summary>
		/// The placement of the latest show. OnAdResult relies on it, because the result callback
		/// carries no zone or placement.
		/// </summary>
		private Ads.AdPlacement m_lastPlacement;
#endregion

#region CREATION
		public UnityAdsMgr (string _appID, bool _testMode) : base ("unity_ads")
		{
			m_lastPlacement = null;

        	// On unsupported platforms the SDK is never initialised, so IsReady is expected to
        	// keep HasAvailableAd and showing on the not-ready path.
        	if (UnityEngine.Advertisements.Advertisement.isSupported)
            {
				// enter test mode
				// http://docs.unity3d.com/Documentation/Manual/testing-editortestandbuild.html
				Advertisement.Initialize (_appID, _testMode);
				// Debug mode is only switched on here. A false test mode leaves the SDK's default
				// debug setting unchanged.
				if (_testMode)
				{
					Advertisement.debugMode = _testMode;
				}
				
				// signal init
				SW.Logger.Debug("UnityAdsMgr initialized with appID=" + _appID + ", testMode=" + _testMode);
			}
			else
			{
            	SW.Logger.Warning("UnityAdsMgr is NOT supported on this platform.");
			}
		}
#endregion

#region SHOWING_ADS
        /// <summary>
        /// Intentionally empty. Readiness comes from the SDK's own state for the zone.
        /// </summary>
        public override void CacheAd(ValleRia.Ads.NetworkConfigForPlacement _config)
        {
            // do nothing here..
        }

        public override bool HasAvailableAd (ValleRia.Ads.NetworkConfigForPlacement _config)
		{
            // Availability is per zone. For example, placement "RewardedVideo" checks zone
            // "rewardedVideo".
            string zone = GetUnityZoneByPlacementID(_config.Placement.PlacementID); 
			return UnityEngine.Advertisements.Advertisement.IsReady(zone);
		}

		protected override void DoShowAd (Ads.NetworkConfigForPlacement _config)
		{
			// Other ad types produce no show and no report.
			switch (_config.Placement.AdType)
			{
			case Ads.AdType.AdTypeVideo:
			case Ads.AdType.AdTypeInterstitial:
				ShowAnyAd(_config);
				break;

			default:
				break;
			}
		}

		/// <summary>
		/// Rewarded videos go through the same show path. The reward ID is not used, and the reward
		/// is resolved later through GetReward in OnAdFinished.
		/// </summary>
		protected override void DoShowRewardedVideo(Ads.NetworkConfigForPlacement _config, string _rewardID)
		{
			SW.Logger.Info("UnityAdsMgr ShowRewardedVideo(): attempting to show rewarded video at " + _config.Placement.PlacementID);
            ShowAnyAd(_config);
        }

        private void ShowAnyAd(Ads.NetworkConfigForPlacement _config)
        {
            // The placement is stored before readiness is checked, so OnAdResult reports against
            // this placement.
            m_lastPlacement = _config.Placement;
            SW.Logger.Info("Keeping the last placement: " + m_lastPlacement);

            Ads.AdPlacement placement = _config.Placement;

            string unityZone = GetUnityZoneByPlacementID(placement.PlacementID);

            SW.Logger.Info("UnityAdsMgr ShowAnyAd() attempting to show at " + placement.PlacementID + ", zone:" + unityZone + ", adType: " + placement.AdType);

            // The readiness check is repeated at show time, because a zone can stop being ready
            // between HasAvailableAd and the show call.
            if (UnityEngine.Advertisements.Advertisement.IsReady(unityZone))
            {
                SW.Logger.Info("UnityAdsMgr ShowAd: Ready to show ad. It should now play");
                // OnAdResult is attached to each show. A show without it would produce no
                // completion or close reports.
                UnityEngine.Advertisements.ShowOptions showOptions = new UnityEngine.Advertisements.ShowOptions
                {
                    resultCallback = OnAdResult
                };
                UnityEngine.Advertisements.Advertisement.Show(unityZone, showOptions);

                // A video start is reported right after the Show call, not from an SDK start
                // event. Interstitials report nothing until the result comes back.
                if (m_lastPlacement.AdType == Ads.AdType.AdTypeVideo || m_lastPlacement.AdType == Ads.AdType.AdTypeRewardedVideo)
                {
                    HandleVideoAdStarted(m_lastPlacement.PlacementID);
                }
            }
            else
            {
                SW.Logger.Info("UnityAdsMgr ShowAd: Not ready to show ad.");
                HandleAdNotShown(placement.PlacementID);
            }
        }

		public override IList<Ads.AdType> SupportedAdTypes
		{
			get
			{
				return new List<Ads.AdType>{Ads.AdType.AdTypeInterstitial, Ads.AdType.AdTypeVideo, Ads.AdType.AdTypeRewardedVideo};
			}
		}
#endregion

#region EVENT_HANDLING
		/// <summary>
		/// Raises the ad result event.
		/// </summary>
		/// <param name="_result">Result.</param>
		private void OnAdResult(UnityEngine.Advertisements.ShowResult _result)
		{
			SW.Logger.Info("UnityAdsMgr OnAdResult() --> _result=" + _result);

			switch (_result)
			{
				case UnityEngine.Advertisements.ShowResult.Finished:
                    // Each result uses the stored placement, which the latest ShowAnyAd call set.
                    OnAdFinished(m_lastPlacement);
					break;	

				case UnityEngine.Advertisements.ShowResult.Failed:
					OnAdFailed (m_lastPlacement);
					break;

				case UnityEngine.Advertisements.ShowResult.Skipped:
					OnAdSkipped(m_lastPlacement);
					break;
			}
		}

        private void OnAdFinished(Ads.AdPlacement _lastPlacement)
		{
			SW.Logger.Info("UnityAdsMgr OnAdFinished() --> _lastPlacement=" + _lastPlacement.PlacementID);

			// On a finished result, an interstitial is reported only as shown. A video is reported
			// as completed with a null reward and then closed. A rewarded video is reported as
			// completed with GetReward for the placement and then closed.
			switch (_lastPlacement.AdType)
			{
			case Ads.AdType.AdTypeInterstitial:
				HandleInterstitialAdShown(_lastPlacement.PlacementID);
				break;

			case Ads.AdType.AdTypeVideo:
				HandleVideoAdCompletedSuccessfully (_lastPlacement.PlacementID, null);
				HandleVideoAdClosed(_lastPlacement.PlacementID);
				break;

			case Ads.AdType.AdTypeRewardedVideo:
				HandleVideoAdCompletedSuccessfully (_lastPlacement.PlacementID, GetReward (_lastPlacement.PlacementID));
				HandleVideoAdClosed(_lastPlacement.PlacementID);
				break;
			}
		}

        /// <summary>
        /// The SDK result does not say which ad type failed, so both not-shown and video-closed are
        /// reported for every type.
        /// </summary>
        private void OnAdFailed(Ads.AdPlacement _lastPlacement)
		{
            SW.Logger.Info("UnityAdsMgr OnAdFailed() --> _lastPlacement=" + _lastPlacement.PlacementID);

			// interstitial
			HandleAdNotShown(_lastPlacement.PlacementID);
			
			// video
			HandleVideoAdClosed(_lastPlacement.PlacementID);
		}		

        /// <summary>
        /// A skip is reported the same way as a failure, so a skipped rewarded video gives no
        /// reward.
        /// </summary>
        private void OnAdSkipped(Ads.AdPlacement _lastPlacement)
        {
            SW.Logger.Info("UnityAdsMgr OnAdSkipped() --> _lastPlacement=" + _lastPlacement.PlacementID);

            // interstitial
            HandleAdNotShown(_lastPlacement.PlacementID);
            
			// video
			HandleVideoAdClosed(_lastPlacement.PlacementID);
        }        
#endregion		

#region PLACEMENTS_UTILITIES
        /// Get unity zone by placement id (placement id with lowercased first letter)
	    private string GetUnityZoneByPlacementID(string _placementID)
	    {
            // Expects a non-empty ID, because indexing character 0 of an empty string throws. For
            // example, "Interstitial" becomes "interstitial". Lowercasing uses the invariant
            // culture, so the result does not depend on the device locale.
            return _placementID[0].ToString().ToLowerInvariant() + _placementID.Substring(1);
	    }

	    // get unity zone name by ad type
        private string GetUnityZoneByAdType(Ads.AdType _type)
        {
	        // Types that are not listed return null.
	        switch (_type)
	        {
	            case Ads.AdType.AdTypeInterstitial:
	                return kUnityPlacementTypeInterstitial;
                
                case Ads.AdType.AdTypeVideo:
	                return kUnityPlacementTypeVideo;

	            case Ads.AdType.AdTypeRewardedVideo:
	                return kUnityPlacementTypeRewardedVideo;
                
                default:
	                return null;
	        }
	    }	    
#endregion		
	}
}
