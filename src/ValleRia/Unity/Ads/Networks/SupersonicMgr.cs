/*
 * Connects the shared ad system to the Supersonic SDK. The constructor creates the persistent
 * event host through SupersonicHelper, starts the agent, initialises interstitials and rewarded
 * videos with the same app and user IDs, then subscribes to the SDK's static events. Availability
 * is not queried from the SDK. It is kept in flags that the init and ready callbacks set. The
 * callbacks carry no placement ID from the shared system, so each show stores its placement in
 * m_lastPlacement, and every later callback reports against that placement. For that reason a show
 * must happen before any show, close or reward callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ValleRia.Core;

namespace ValleRia.Unity.Ads.Networks
{
    using Ads = ValleRia.Ads;

    public class SupersonicMgr : ValleRia.Ads.AbstractAdNetworkMgr
    {
        #region MEMBER_VARS
        /// <summary>
        /// Set by the interstitial init callbacks. Together with m_interstitialAvailable it gates
        /// interstitial availability and showing.
        /// </summary>
        private bool m_interstitialsInitSuccess;
        /// <summary>
        /// Set true by the ready event and cleared on each interstitial show, so each ready event
        /// allows one show.
        /// </summary>
        private bool m_interstitialAvailable;
        /// <summary>
        /// The only gate for both video and rewarded video availability. Once init succeeds it is
        /// never cleared by a show.
        /// </summary>
        private bool m_rewardedVideoInitSuccess;

        /// <summary>
        /// The placement of the most recent show request. The interstitial and rewarded paths share
        /// it, so a second show before the first ad's callbacks arrive changes where those
        /// callbacks are reported.
        /// </summary>
        private ValleRia.Ads.AdPlacement m_lastPlacement;
        #endregion

        #region CREATION
        /// <summary>
        /// Every flag starts false, so HasAvailableAd returns false until the SDK's init and ready
        /// events arrive.
        /// </summary>
        public SupersonicMgr(string _appID, string _uniqueUserID) : base ("supersonic")
		{
            SW.Logger.Debug("SupersonicMgr initialized with appID: " +  _appID + ", userID: " + _uniqueUserID);

            m_lastPlacement = null;

            // per session caps and availability
            m_interstitialsInitSuccess = false;
            m_interstitialAvailable = false;

            m_rewardedVideoInitSuccess = false;

            // create supersonic object   
            SupersonicHelper helper = new SupersonicHelper();
            // The event-host GameObject is created before the agent starts and the ads initialise,
            // so the SupersonicEvents component exists when callbacks begin.
            helper.Init();

            // start the sdk
            Supersonic.Agent.start();

            // init ads (we register to ad init success / fail but actually these are identical for supersonic (both ad types, or ignored :)
            Supersonic.Agent.initInterstitial(_appID, _uniqueUserID);
            // The handlers are attached only after both init calls, so any init result raised
            // before AddListeners runs would not update the flags.
            Supersonic.Agent.initRewardedVideo(_appID, _uniqueUserID);
            
            // add listeners on ad events
            AddListeners();
		}

        /// Adds the listeners. 
        private void AddListeners()
        {
            // interstitials
            SupersonicEvents.onInterstitialInitSuccessEvent += InterstitialInitSuccess;
            SupersonicEvents.onInterstitialInitFailedEvent += InterstitialInitFail;
            SupersonicEvents.onInterstitialShowSuccessEvent += InterstitialShowSuccess;
            SupersonicEvents.onInterstitialShowFailedEvent += InterstitialShowFail;
            SupersonicEvents.onInterstitialReadyEvent += InterstitialReady;
            SupersonicEvents.onInterstitialClickEvent += InterstitialAdClicked;
            SupersonicEvents.onInterstitialCloseEvent += InterstitialDidClose;

            // video ads
            SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccess;
            SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFail;
            SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdWasRewarded;
            SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoDidClose;
        }
        #endregion

        #region SHOWING_ADS
        /// <summary>
        /// Intentionally empty. Interstitial availability comes only from the ready event, not from
        /// a cache request.
        /// </summary>
        public override void CacheAd(ValleRia.Ads.NetworkConfigForPlacement _config)
        {
        }

        public override bool HasAvailableAd (ValleRia.Ads.NetworkConfigForPlacement _config)
		{
			Ads.AdType adType = _config.AdType;
			switch (adType)
			{
			case Ads.AdType.AdTypeInterstitial:
				// Both the init success and a pending ready event are needed. For example, after
				// init success but before any ready event, this returns false.
				return m_interstitialsInitSuccess && m_interstitialAvailable;
			
			// Plain video placements are checked against rewarded video init, although only
			// interstitial and rewarded types are listed in SupportedAdTypes.
			case Ads.AdType.AdTypeVideo:				
			case Ads.AdType.AdTypeRewardedVideo:
				return m_rewardedVideoInitSuccess;
			
			default:
				return false;
			}
		}

		protected override void DoShowAd (Ads.NetworkConfigForPlacement _config)
		{
            // Only interstitials are shown through this path. Other types produce no show and no
            // not-shown report.
            Ads.AdType adType = _config.Placement.AdType;
			switch (adType)
			{
			case Ads.AdType.AdTypeInterstitial:
                ShowInterstitial(_config);
				break;
			default:
				break;
			}
		}


		protected override void DoShowRewardedVideo(Ads.NetworkConfigForPlacement _config, string _rewardID)
		{
            // The placement is stored before the init check, so both the not-shown report and
            // later SDK callbacks use it.
            m_lastPlacement = _config.Placement;

            SW.Logger.Info("SupersonicAds attempting to show rewarded video at " + _config.Placement.PlacementID);

			// Only the init flag is checked. There is no per-show ready flag for rewarded videos.
			if (m_rewardedVideoInitSuccess)
			{
                SW.Logger.Info("SupersonicAds rewarded video should be available initSuccess=" + m_rewardedVideoInitSuccess);
                Supersonic.Agent.showRewardedVideo(m_lastPlacement.PlacementID);
			}
            else
            {
                SW.Logger.Info("SupersonicAds rewarded video not available initSuccess=" + m_rewardedVideoInitSuccess);
                // A failed init is reported right away as "not shown" instead of waiting for an
                // SDK callback.
                HandleAdNotShown(m_lastPlacement.PlacementID);
            }
		}

        private void ShowInterstitial(Ads.NetworkConfigForPlacement _config)
        {
            m_lastPlacement = _config.Placement;

            Ads.AdPlacement placement = _config.Placement;

            SW.Logger.Info("SupersonicAds attempting to show at " + placement.PlacementID + ", adType: " + placement.AdType);

            // The availability flag is cleared on each show, so a later show waits for a new
            // ready event.
            if (m_interstitialsInitSuccess && m_interstitialAvailable)
            {
                // The flag is cleared before the SDK call, so a second show before the next ready
                // event falls into the not-shown branch.
                m_interstitialAvailable = false;
                Supersonic.Agent.showInterstitial(m_lastPlacement.PlacementID);
            }
            else
            {
                SW.Logger.Info("SupersonicAds interstitial not available initSuccess=" + m_interstitialsInitSuccess +" available="+ m_interstitialAvailable);
                HandleAdNotShown(m_lastPlacement.PlacementID);
            }
        }

		public override IList<Ads.AdType> SupportedAdTypes
		{
			get
			{
				// Plain video is not listed, although HasAvailableAd answers for it.
				return new List<Ads.AdType>{Ads.AdType.AdTypeInterstitial, Ads.AdType.AdTypeRewardedVideo};
			}
		}
		#endregion

		#region EVENT_HANDLING
        #region INTERSTITIALS_EVENTS
        // Interstitial Ad
        private void InterstitialInitSuccess()
        {
            m_interstitialsInitSuccess = true;
            SW.Logger.Notice("SupersonicMgr InterstitialInitSuccess: Interstitials initialized");
        }

        private void InterstitialInitFail(SupersonicError _error)
        {
            // A failure after an earlier success turns availability off again.
            m_interstitialsInitSuccess = false;
            SW.Logger.Notice("SupersonicMgr InterstitialInitFail: Interstitials could not initialize. error=" + _error);
        }

        private void InterstitialShowSuccess()
        {
            SW.Logger.Notice("SupersonicMgr InterstitialShowSuccess: Interstitial shown successfully");
            
            // The SDK gives no placement here, so the last stored placement is reported as shown.
            HandleInterstitialAdShown(m_lastPlacement.PlacementID);
        }

        private void InterstitialShowFail(SupersonicError _error)
        {
            SW.Logger.Notice("SupersonicMgr InterstitialShowFail: Interstitial show fail. error=" + _error);

            // A show failure is reported against the stored placement. The availability flag stays
            // cleared until the next ready event.
            HandleAdNotShown(m_lastPlacement.PlacementID);
        }

        private void InterstitialReady()
        {
            SW.Logger.Notice("SupersonicMgr InterstitialAvailability: Interstitial ready");
            // This is the only place that makes an interstitial showable again after a show.
            m_interstitialAvailable = true;
        }

        private void InterstitialAdClicked()
        {
            SW.Logger.Notice("SupersonicMgr InterstitialAdClicked: Interstitial clicked");
        }

        private void InterstitialDidClose()
        { 
            // A close is always reported as a skip, because the SDK callback carries no reward or
            // skip status.
            SW.Logger.Notice("SupersonicMgr InterstitialDidClose: Interstitial did close");

            // NOTE: no way to get reward and skipped status from supersonic
            HandleAdSkipped(m_lastPlacement.PlacementID);
        }
        #endregion

        #region VIDEO_EVENTS
        // Rewarded Video Ad
        private void RewardedVideoInitSuccess()
        {
            // From here on, rewarded and plain video availability is true for the rest of the
            // session unless an init failure follows.
            m_rewardedVideoInitSuccess = true;
            SW.Logger.Notice("SupersonicMgr RewardedVideoInitSuccess: Rewarded videos init success. ");
        }

        private void RewardedVideoInitFail(SupersonicError _error)
        {
            m_rewardedVideoInitSuccess = false;
            SW.Logger.Notice("SupersonicMgr RewardedVideoInitFail: Rewarded videos init fail. error="+_error);
        }

        private void RewardedVideoAdWasRewarded(SupersonicPlacement _placement)
        {
            SW.Logger.Notice("SupersonicMgr RewardedVideoAdCredited, placement=" + _placement);
            // The SDK placement is only logged. The reward comes from GetReward for the stored
            // placement, and this is reported independently of the close callback.
            HandleVideoAdCompletedSuccessfully(m_lastPlacement.PlacementID, GetReward(m_lastPlacement.PlacementID));
        }

        private void RewardedVideoDidClose()
        {
            SW.Logger.Notice("SupersonicMgr RewardedVideoDidClose: Rewarded video did close");
            // The close is reported separately from the reward, so their order follows the SDK's
            // event order.
            HandleVideoAdClosed(m_lastPlacement.PlacementID);
        }
        #endregion
        #endregion
    }
}
