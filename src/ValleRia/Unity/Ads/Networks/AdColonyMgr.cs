using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Logging;
using ValleRia.Network;
using ValleRia.Ads.Events;
using ValleRia.Utils;
using ValleRia.Ads;
using static ValleRia.Application.PlatformConsts;
using SW = ValleRia.Core.SW;

namespace ValleRia.Unity.Ads.Networks
{
    /// <summary> 
    /// This manager handles AdColony interaction.
    /// <apiinfo>
    /// https://github.com/AdColony/AdColony-PacMan-Unity/tree/master/PacManV4VC/Assets/AdColony
    /// </apiinfo>
    /// </summary>
    public class AdColonyMgr : AbstractAdNetworkMgr
    {
        #region private attributes

        private AdInfo m_activeAd;
        private bool   m_showPrePopup;
        private bool   m_showPostPopup;

        /// <summary> The map of zoneIDs associated with a placement ID.</summary> 
        private IDictionary<string, string> m_zoneIDsByPlacement;

        #endregion

        #region constructor

        /// <summary> The constructor. </summary> 
        /// <param name="_appVersion">the appVersion</param> 
        /// <param name="_currentMarket">the currentMarket</param> 
        /// <param name="_appID">the appID</param> 
        /// <param name="_zoneIDsByPlacement">the zoneIDs by placement ID</param> 
        public AdColonyMgr(string _appVersion, PlatformMarket _currentMarket, string _appID, IDictionary<string, string> _zoneIDsByPlacement) : base("ad_colony")
        {
            // AdColony is configured with every zone id, so all placements can show ads. The map
            // is also kept for looking up zones by placement later.
            var zoneIDs = new List<string>();
            foreach (var entry in _zoneIDsByPlacement)
            {
                zoneIDs.Add(entry.Value);
            }
            m_zoneIDsByPlacement = _zoneIDsByPlacement;

            var version = GetVersionString(_appVersion, _currentMarket);
            SW.Logger.Debug("AdColonyMgr: will now call AdColony.Configure(" + version + ", " + _appID + ", [" + string.Join(", ", zoneIDs.ToArray()) + "])");
            // Configure runs before the listeners are attached, so callbacks raised during
            // configuration are not handled.
            AdColony.Configure(version, _appID, zoneIDs.ToArray());
            SW.Logger.Info("AdColonyMgr: AdColony.Configure() has been executed.");

            // m_activeAd records which placement and reward the next AdColony callback belongs to.
            // Only one ad is tracked at a time.
            m_activeAd = null;

            m_showPrePopup = false;
            m_showPostPopup = false;

            AddListeners();
        }

        #endregion

        #region listeners

        private void AddListeners()
        {
            AdColony.OnVideoStarted           += VideoStarted;
            AdColony.OnVideoFinished          += VideoFinished;
            AdColony.OnAdAvailabilityChange   += AvailabilityChanged;
            AdColony.OnV4VCResult             += RewardedVideoResult;
            SW.Logger.Info("AdColonyMgr added listeners to OnVideoStarted, OnVideoFinished, OnAdAvailabilityChange, OnV4VCResult");
        }

        #endregion

        #region AbstractAdNetworkMgr

        /// <summary> Overridable method to cache (download ahead) an Ad for a particular Placement. </summary> 
        /// <param name="_config">a placement config info</param> 
        public override void CacheAd(NetworkConfigForPlacement _config)
        {
        }

        /// <summary> Checks if there is an ad available to show for that config. </summary> 
        /// <returns><c>true</c>, if available ad was hased, <c>false</c> otherwise.</returns>
        /// <param name="_config">a placement config info</param> 
        public override bool HasAvailableAd(NetworkConfigForPlacement _config)
        {
            // An unmapped placement gives a null zone. Plain video placements are checked against
            // plain video availability, others against rewarded (V4VC) video.
            String zoneID = GetZoneID(_config.Placement.PlacementID);
            if (_config.Placement.AdType == AdType.AdTypeVideo)
            {
                return AdColony.IsVideoAvailable(zoneID);
            }
            return AdColony.IsV4VCAvailable(zoneID);
        }
        
        /// <summary> Overridable method to show an Ad in a certain config</summary> 
        /// <param name="_config">a placement config info</param> 
        protected override void DoShowAd(NetworkConfigForPlacement _config)
        {
            // Only plain video is handled here. Other ad types, including rewarded video, do
            // nothing and report nothing.
            switch (_config.Placement.AdType)
            {
                case AdType.AdTypeVideo:             ShowVideoAd(_config); break;
            }
        }

        protected override void DoShowRewardedVideo(NetworkConfigForPlacement _config, string _rewardID)
        {
            var placement = _config.Placement;
            string zoneID = GetZoneID(_config.Placement.PlacementID);
            string status = AdColony.StatusForZone(zoneID);
            SW.Logger.Info("AdColonyMgr ShowRewardedVideo(): attempting to show rewarded video at " + placement.PlacementID + ", zoneID:" + zoneID + ", status:" + status);
            // Clearing the previous ad first means that a show that fails leaves no stale
            // placement for late callbacks.
            m_activeAd = null;
            if (AdColony.IsV4VCAvailable(zoneID))
            {
                SW.Logger.Info("AdColonyMgr AdColony.IsV4VCAvailable(" + zoneID + "): there is a rewarded video available at " + placement.PlacementID + ", zoneID:" + zoneID);
                m_activeAd = new AdInfo(_config.Placement, _rewardID);
                // The pre-popup flag chooses between OfferV4VC, which shows the popup first, and
                // ShowV4VC. m_showPostPopup goes to both calls.
                if (m_showPrePopup)
                {
                    SW.Logger.Info("AdColonyMgr: will now call AdColony.OfferV4VC(" + m_showPostPopup + ", " + zoneID + ")");
                    AdColony.OfferV4VC(m_showPostPopup, zoneID);
                }
                else
                {
                    SW.Logger.Info("AdColonyMgr: will now call AdColony.OfferV4VC(" + m_showPostPopup + ", " + zoneID + ")");
                    AdColony.ShowV4VC(m_showPostPopup, zoneID);
                }
            }
            else
            {
                SW.Logger.Info("AdColonyMgr AdColony.IsV4VCAvailable(" + zoneID + "): No video available to show at " + placement.PlacementID);
                // Callers are told the ad did not show, so they are not left waiting for a
                // callback.
                HandleAdNotShown(placement.PlacementID);
            }
        }

        private void ShowVideoAd(NetworkConfigForPlacement _config)
        {
            var placement = _config.Placement;
            string zoneID = GetZoneID(_config.Placement.PlacementID);
            string status = AdColony.StatusForZone(zoneID);
            SW.Logger.Info("AdColonyMgr ShowVideoAd: attempting to show video at " + placement.PlacementID + ", zoneID:" + zoneID + ", status:" + status);
            m_activeAd = null;
            if (AdColony.IsVideoAvailable(zoneID))
            {
                SW.Logger.Warning("AdColonyMgr ShowVideoAd: There is an available video. Calling AdColony.ShowVideoAd(" + zoneID + ")");
                m_activeAd = new AdInfo(placement);
                AdColony.ShowVideoAd(zoneID);
            }
            else
            {
                SW.Logger.Warning("AdColonyMgr ShowVideoAd: No video available to show!");
                HandleAdNotShown(placement.PlacementID);
            }
        }

        /// <summary>
        /// Returns the list of supported ad types for this PlacementID.
        /// Note that the list won't change for a given PlacementID
        /// </summary>
        /// <value>The supported ad types.</value>
        override public IList<AdType> SupportedAdTypes
        {
            get {
                // A new list is built on each read, so changes by a caller do not affect the
                // manager.
                return new List<AdType>{AdType.AdTypeVideo, AdType.AdTypeRewardedVideo};
            }
        }

        #endregion

        #region public properties

        /// <value>If set to true, a pop-up is shown before the rewarded video; default is false</value>
        public bool ShowPopupBeforeRewardVideo { set { m_showPrePopup = value; } }

        /// <value>If set to true, a pop-up is shown after the rewarded video if it finished successfully ; default is false</value>
        public bool ShowPopupAfterRewardVideo { set { m_showPostPopup = value; } }

        #endregion

        #region private methods
        
        /// <summary>
        /// Creates a string capturing the current platform and version for debugging purposes.
        /// </summary>
        /// <returns>the version string</returns>
        /// <param name="_appVersion">the app version string</param>
        /// <param name="_currentMarket">the current market string</param>
        private string GetVersionString(string _appVersion, PlatformMarket _currentMarket)
        {
            List<String> platformInfo = new List<String>();
            platformInfo.Add("version:" + _appVersion);

            // Markets other than Amazon and Google Play add no store entry. For example, "1.2" on
            // Google Play gives "version:1.2,store:google".
            string marketString = null;
            switch (_currentMarket)
            {
                case PlatformMarket.AMAZON:      marketString = "amazon"; break;
                case PlatformMarket.GOOGLE_PLAY: marketString = "google"; break;
            }

            if (marketString != null)
            {
                platformInfo.Add("store:" + marketString);
            }

            SW.Logger.Info("AdColonyMgr version string: " + string.Join(",", platformInfo.ToArray()));

            return string.Join(",", platformInfo.ToArray());
        }

        private string GetZoneID(string _placementID)
        {
            string zoneID;
            if (m_zoneIDsByPlacement.TryGetValue(_placementID, out zoneID))
            {
                return zoneID;
            }
            return null;
        }

        #endregion


        #region handle AdColony response

        private void VideoStarted()
        {
            SW.Logger.Info("AdColonyMgr VideoStarted");
            // This reads m_activeAd without a null check, unlike the other callbacks.
            HandleVideoAdStarted(m_activeAd.ActivePlacement.PlacementID);
        }

        /// <value>if an adchances to be shown, this function is called just after the video is done</value>
        private void VideoFinished(bool _adShown)
        {
            SW.Logger.Info("AdColonyMgr VideoFinished. _adShown=" + _adShown + " --> " + (_adShown ? " Ad was shown!": "Ad NOT shown"));
            // A finish without the ad being shown reports a plain video as not shown; rewarded
            // video is reported by its result callback.
            if (_adShown)
            {
                // Used only in cases where the video only can contain rewards, not currency or single reward.
                // Just consider the video completed.
                string placementID = string.Empty;
                if (m_activeAd != null && m_activeAd.ActivePlacement != null)
                {
                    placementID = m_activeAd.ActivePlacement.PlacementID;
                }
                // A null reward id marks plain video completion. The placement id is empty when no
                // ad is active.
                HandleVideoAdCompletedSuccessfully( placementID , null);
                HandleVideoAdClosed(placementID);
            }
            else if (m_activeAd != null && m_activeAd.ActivePlacement != null && m_activeAd.RewardID == null)
            {
                HandleAdNotShown(m_activeAd.ActivePlacement.PlacementID);
            }
        }

        /// <value>Helper function that can tell us when Zones become available or un-available for v4vc</value>
        private void AvailabilityChanged(bool _available, string _zoneID)
        {
            SW.Logger.Info("AdColonyMgr AvailabilityChanged, for zone: " + _zoneID + (_available ? " Ad available!": "Ad NOT available"));
        }

        /// <value>If a shown video cotains multiple possible currency/reward items, this function will be called after the video is done, */
        /// when the server awards the user for the part of the video they have seen</value>
        /// <note>The AdManager never seems to call Ad Started or Ad Viewed callback functions for videos with multiple possible rewards,
        /// so we stick to just consider that when "Ad Free is awarded the video was shown, and so the Reward should proceed. How can we
        ///  triple-confirm if the ad was shown succesfully and the video completed?</note>
        private void RewardedVideoResult(bool _success, string _currency , int _amount)
        {
            SW.Logger.Info("AdColonyMgr RewardedVideoResult." + (_success ? " Video was complete. User should get her reward!": "Video not complete"));
            string placementID = string.Empty;
            string rewardID = string.Empty;
            if (m_activeAd != null && m_activeAd.ActivePlacement != null)
            {
                placementID = m_activeAd.ActivePlacement.PlacementID;
                rewardID = m_activeAd.RewardID;
            }
            // Close is reported whether or not the reward succeeded, and completion only on
            // success.
            if (_success)
            {
                HandleVideoAdCompletedSuccessfully(placementID, rewardID);
            }
            HandleVideoAdClosed(placementID);
        }

        #endregion
    }

    /// <summary>
    /// This class is becoming redundant as it's only doing basic stuff; is kept in case we do so more complex stuff.
    /// </summary>
    public class AdInfo
    {
        /// <summary>
        /// These are public mutable fields. AdInfo is only a holder for the placement and its
        /// reward id.
        /// </summary>
        public AdPlacement ActivePlacement;
        public string      RewardID;

        public AdInfo(AdPlacement _placement, string _reward)
        {
            ActivePlacement   = _placement;
            RewardID          = _reward;
        }

        public AdInfo(AdPlacement _placement) : this(_placement, null)
        {
        }

    }
}
