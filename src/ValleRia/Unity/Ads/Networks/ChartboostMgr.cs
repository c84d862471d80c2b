/*
 * Connects the shared ad-placement system to the Chartboost SDK. The constructor builds
 * market-specific settings, creates a persistent GameObject that hosts the Chartboost component,
 * sets the app credentials and subscribes to the SDK's static events. Caching, availability checks
 * and showing all turn the placement ID into a CBLocation by name. SDK callbacks return that
 * location, and its string is passed back to the base-class Handle methods as the placement ID.
 * For rewarded videos, completion is recorded in a set when the complete callback fires and is
 * consumed at close, so a reward is credited only when a completion came before the close.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ChartboostSDK;

using ValleRia.Core;
using ValleRia.Application;

namespace ValleRia.Unity.Ads.Networks
{
	using Ads = ValleRia.Ads;

	/// <summary>
	/// Controls integration with Chartboost network.
	/// Manages ad-specific things like setting up listeners and configs, 
	/// pinging the ad network for ads, taking decisions about availability etc.
	/// </summary>
	public class ChartboostMgr : ValleRia.Ads.AbstractAdNetworkMgr
	{
#region MEMBER_VARS
		/// <summary>
		/// Holds the credentials. It is created in the constructor before SetAppID and
		/// SetAppSignature run, because both write into it.
		/// </summary>
		private AbstractCBSettingsMgr m_settingsMgr;
		/// <summary>
		/// Holds the location strings whose rewarded video reported completion and has not yet
		/// closed. Because it is a set, two completions at the same location before one close still
		/// give one credit.
		/// </summary>
		private HashSet<string> m_completedRewardedLocations = new HashSet<string>();
#endregion

#region CREATION
		/// <summary>
		/// The settings manager must exist before the credentials are set, and the SDK component
		/// must exist before its events are subscribed, so these steps run in this order.
		/// </summary>
		public ChartboostMgr (PlatformConsts.PlatformMarket _currentMarket, string _appID, string _appSignature) : base ("chartboost")
		{
	        // settings
			m_settingsMgr = CBSettingsMgrFactory.Create (new ChartboostSettingsFactory().CreateSettings(), _currentMarket);

			// init sdk
        	GameObject cbgo = new GameObject("chartboost");
        	cbgo.AddComponent<Chartboost>();
			// The GameObject is kept across scene loads so the SDK component, and the events it
			// raises, survive scene changes.
			UnityEngine.Object.DontDestroyOnLoad(cbgo);

			// chartboost account
			SetAppID (_appID);
			// Both setters only forward to the settings manager, so changing credentials later
			// goes through the same object.
			SetAppSignature (_appSignature);

			// add listeners
			AddListeners ();

			ValleRia.Logging.Logger.Debug ("ChartboostMgr created with ID: " + _appID);
		}

        /// Adds the listeners. 
        private void AddListeners()
        {
            // Listen to all impression-related events
            Chartboost.didInitialize += DidInitialize;
            // The events are static, so each ChartboostMgr that is constructed adds its own set of
            // handlers.
            Chartboost.shouldDisplayRewardedVideo += ShouldDisplayRewardedVideo;

            // interstitials
            Chartboost.shouldDisplayInterstitial += ShouldDisplayInterstitial;
            // WillDisplayVideo is grouped with the interstitial events, so an interstitial slot
            // that plays a video also reports a video start.
            Chartboost.willDisplayVideo += WillDisplayVideo;
            Chartboost.didFailToLoadInterstitial += DidFailToLoadInterstitial;
            Chartboost.didDisplayInterstitial += DidDisplayInterstitial;
            Chartboost.didDismissInterstitial += DidDismissInterstitial;
            Chartboost.didCloseInterstitial += DidCloseInterstitial;
            Chartboost.didClickInterstitial += DidClickInterstitial;

            // rewarded videos
            Chartboost.didFailToLoadRewardedVideo += DidFailToLoadRewardedVideo;
            Chartboost.didDismissRewardedVideo += DidDismissRewardedVideo;
            Chartboost.didCloseRewardedVideo += DidCloseRewardedVideo;
            Chartboost.didClickRewardedVideo += DidClickRewardedVideo;
            Chartboost.didCacheRewardedVideo += DidCacheRewardedVideo;
            Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
            Chartboost.didDisplayRewardedVideo += DidDisplayRewardedVideo;
        }
#endregion

#region SETTING_UP
        public void SetAppID (string _id)
        {
			m_settingsMgr.SetAppID (_id);
		}

		public void SetAppSignature (string _id)
		{
			m_settingsMgr.SetAppSignature (_id);
		}
#endregion

#region SHOWING
	    public override void CacheAd (Ads.NetworkConfigForPlacement _config)
	    {
	        // get chartboost location
	        CBLocation chartboostLocation = CBLocation.locationFromName(_config.Placement.PlacementID);
            // Only interstitial and rewarded types are prefetched. A plain video placement is not
            // cached here, even though HasAvailableAd and DoShowAd treat it as an interstitial.
            switch (_config.AdType)
            {
                case Ads.AdType.AdTypeInterstitial:
                    CBExternal.cacheInterstitial(chartboostLocation);
                    break;

                case Ads.AdType.AdTypeRewardedVideo:
                    CBExternal.cacheRewardedVideo(chartboostLocation);
                    break;

                default:
                    break;
            }
	    }

		/// <summary>
		/// Plain video placements are checked against the interstitial cache, as DoShowAd
		/// plays them as interstitials. Any other ad type is reported as unavailable.
		/// </summary>
		public override bool HasAvailableAd (Ads.NetworkConfigForPlacement _config)
		{
            switch (_config.AdType)
            {
                case Ads.AdType.AdTypeInterstitial:
                case Ads.AdType.AdTypeVideo:
                    return CBExternal.hasInterstitial(CBLocation.locationFromName(_config.Placement.PlacementID));

                case Ads.AdType.AdTypeRewardedVideo:
                    return CBExternal.hasRewardedVideo(CBLocation.locationFromName(_config.Placement.PlacementID));

                default:
                    return false;
            }
		}

        protected override void DoShowAd(Ads.NetworkConfigForPlacement _config)
		{
            SW.Logger.Info("ChartboostMgr: show ad at " + _config.Placement.PlacementID + " of type: " + _config.Placement.AdType);
			// This switch uses the placement's own ad type, not the config's. Video placements are
			// shown through the interstitial call, and any other type does nothing here.
			switch (_config.Placement.AdType)
			{
			case Ads.AdType.AdTypeInterstitial:
			case Ads.AdType.AdTypeVideo:
				{
					CBExternal.showInterstitial (CBLocation.locationFromName (_config.Placement.PlacementID));
				}
				break;

			default:
				break;
			}				
		}

		/// <summary>
		/// The reward ID is only logged. The credited reward is looked up later in
		/// DidCloseRewardedVideo through GetReward for the location.
		/// </summary>
		protected override void DoShowRewardedVideo(Ads.NetworkConfigForPlacement _config, string _rewardID)
		{
			SW.Logger.Info ("ChartboostMgr: show rewarded video at " + _config.Placement.PlacementID + " with reward: " + _rewardID);
            
            string loc = _config.Placement.PlacementID;
			var location = CBLocation.locationFromName (loc);

            CBExternal.showRewardedVideo (location);
		}

		public override IList<Ads.AdType> SupportedAdTypes
		{
			get
			{
				// A new list is built on each read, so callers may change it without affecting the
				// manager.
				return new List<Ads.AdType>{Ads.AdType.AdTypeInterstitial, Ads.AdType.AdTypeVideo, Ads.AdType.AdTypeRewardedVideo};
			}
		}
#endregion

        #region EVENT_HANDLING
        #region ALL_EVENTS
        /// <summary>
        /// This only logs the result. Init failure does not change any state that HasAvailableAd
        /// reads.
        /// </summary>
        private void DidInitialize(bool status)
        {
            SW.Logger.Notice(string.Format("ChartboostMgr: DidInitialize: {0}", status ));
        }

        /// Should display rewarded video?
        private bool ShouldDisplayRewardedVideo(CBLocation _location)
        {
            // Always allows display. Returning false here would let the SDK hold back a rewarded
            // video that has already been requested.
            bool result = true;
            SW.Logger.Notice("ChartboostMgr: ShouldDisplayRewardedVideo queried for location " + _location.ToString() + " --> returning: " + result);
            return result;
        }
        #endregion

        #region INTERSTITIALS_EVENTS
        /// Should display interstitial?
        private bool ShouldDisplayInterstitial(CBLocation _location)
		{
			// Always allows interstitials to display, for the same reason as the rewarded check
			// above.
			bool result = true;
            SW.Logger.Notice("ChartboostMgr: ShouldDisplayInterstitial queried for location " + _location.ToString() + " --> returning: " + result);
			return result;
        }

        private void WillDisplayVideo(CBLocation _location)
        {
            SW.Logger.Notice("ChartboostMgr: WillDisplayVideo called for location " + _location.ToString());

            // however it is a video ad here
            HandleVideoAdStarted(_location.ToString());
        }

        /// <summary>
        /// A load failure is reported as "not shown", with the location string standing in for the
        /// placement ID.
        /// </summary>
        private void DidFailToLoadInterstitial(CBLocation _location, CBImpressionError _error)
        {
            SW.Logger.Notice("ChartboostMgr: failed to load interstitial at " + _location.ToString() + " error: " + _error);

            HandleAdNotShown(_location.ToString());
        }

        private void DidDisplayInterstitial(CBLocation _location)
        {
            SW.Logger.Notice("ChartboostMgr: DidDisplayInterstitial at "+ _location.ToString());

            // The display callback, not the show request, marks the interstitial as shown to the
            // shared system.
            HandleInterstitialAdShown(_location.ToString());
        }

        private void DidDismissInterstitial(CBLocation _location)
        {
            SW.Logger.Notice("ChartboostMgr: DidDismissInterstitial at " + _location.ToString());
        }

        private void DidClickInterstitial(CBLocation _location)
        {
            SW.Logger.Notice("ChartboostMgr: DidClickInterstitial at "+ _location.ToString());
        }

        private void DidCloseInterstitial(CBLocation _location)
        {
            // Closing an interstitial is reported to the shared system as a skip, whether or not
            // the user interacted with it.
            SW.Logger.Notice("ChartboostMgr: DidCloseInterstitial at " + _location.ToString());

            // ad was skipped by user (closed it on interstitial screen)
            HandleAdSkipped(_location.ToString());
        }
        #endregion

        #region REWARDED_VIDEOS_EVENTS
        /// Rewarded video events
        private void DidFailToLoadRewardedVideo(CBLocation _location, CBImpressionError _error)
		{
            SW.Logger.Notice("ChartboostMgr: failed to load rewarded video at " + _location.ToString() + " error: " + _error);

            HandleAdNotShown(_location.ToString());
		}

		private void DidDismissRewardedVideo(CBLocation _location)
		{
            // This only logs. Closing and crediting are handled in DidCloseRewardedVideo.
            SW.Logger.Notice("ChartboostMgr: DidDismissInterstitial at " + _location.ToString());
		}

		/// <summary>
		/// Chartboost rewarded videos are credited on close, and only if the SDK reported completion
		/// for that location. The shared system receives "closed" first and then "completed" with
		/// the placement's reward.
		/// </summary>
		private void DidCloseRewardedVideo(CBLocation _location)
		{
            string loc = _location.ToString();
            SW.Logger.Notice("ChartboostMgr: DidCloseRewardedVideo at " + loc);

            // HANDLE event
            HandleVideoAdClosed(loc);
            // Remove returns true only if a completion was recorded, which also clears it. For
            // example, after a completion at "Default" and then a close, the system gets closed
            // and then completed with GetReward("Default"). A second close at "Default" gets only
            // closed.
            if (m_completedRewardedLocations.Remove(loc))
                HandleVideoAdCompletedSuccessfully(loc, GetReward(loc));
        }

        private void DidClickRewardedVideo(CBLocation _location)
        {
            SW.Logger.Notice("ChartboostMgr: DidClickRewardedVideo at " + _location.ToString());
        }

		private void DidCacheRewardedVideo(CBLocation _location)
		{
            SW.Logger.Notice("ChartboostMgr: DidCacheRewardedVideo at " + _location.ToString());
		}

		/// <summary>
		/// Logs and records completion for the location. The SDK's own reward amount is ignored in
		/// favour of GetReward for the location.
		/// </summary>
		private void DidCompleteRewardedVideo(CBLocation _location, int _reward)
		{
            string loc = _location.ToString();
            SW.Logger.Notice("ChartboostMgr: DidCompleteRewardedVideo at " + loc + " with reward: " + GetReward(loc));
            // Crediting is deferred to the close callback, so this callback only records the
            // location.
            m_completedRewardedLocations.Add(loc);
		}

		private void DidDisplayRewardedVideo(CBLocation _location)
		{
            SW.Logger.Notice("ChartboostMgr: DidDisplayRewardedVideo at " + _location.ToString());
		}
        #endregion
        #endregion
    }    
}
