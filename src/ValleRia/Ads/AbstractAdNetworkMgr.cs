using UnityEngine;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Ads.Events;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Core;

namespace ValleRia.Ads
{
	/// <summary>
	/// Base for one ad network; remembers the last config and reward per placement so network
	/// callbacks, which only report a placement ID, can be turned into full events.
	/// </summary>
	public abstract class AbstractAdNetworkMgr : EventDispatcher, IMgr
	{
		string m_networkID;
		Dictionary<string, NetworkConfigForPlacement> m_adConfigsByPlacement;
		Dictionary<string, string> m_rewardsByPlacement;
		bool m_enabled, m_trackingEnabled;

		/// The ad types this ad netwonk supports -- derived classes need to fill this in
		public abstract IList<AdType> SupportedAdTypes { get; }

		/// Derived ad networks need to implement this if they want to preload ads. Not all networks have a concept of caching ads
		public abstract void CacheAd(NetworkConfigForPlacement _config);

		/// Derived ad networks need to indicate whether an ad is ready to be displayed (also ideally by overriding CanDisplayAd in the NetworkConfigForPlacement object
		public abstract bool HasAvailableAd(NetworkConfigForPlacement _config);

		/// Derived ad networks can use this to manage the life cycle of an ad being shown (e.g. events being fired at the right times)
		protected abstract void DoShowAd(NetworkConfigForPlacement _config);

		/// Same as for ShowAd, but with a reward provider param
		protected abstract void DoShowRewardedVideo(NetworkConfigForPlacement _config, string _rewardID);

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Ads.AbstractAdNetworkMgr"/> class.
		/// </summary>
		/// <param name="_networkID">Network ID, should be unique</param>
		public AbstractAdNetworkMgr(string _networkID)
			: this(_networkID, true, true, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Ads.AbstractAdNetworkMgr"/> class.
		/// </summary>
		/// <param name="_networkID">Network ID, should be unique</param>
		/// <param name="_enabled">If set to <c>true</c> _enabled.</param>
		/// <param name="_trackingEnabled">If set to <c>true</c> _tracking enabled.</param>
		/// <param name="_refresh">(Deprecated) If set to <c>true</c> _refresh.</param>
		public AbstractAdNetworkMgr(string _networkID, bool _enabled, bool _trackingEnabled, bool _refresh)
		{
			m_networkID = _networkID;
			m_enabled = _enabled;
			m_trackingEnabled = _trackingEnabled;
			// Both maps are keyed by placement ID and keep only the latest entry per placement.
			m_adConfigsByPlacement = new Dictionary<string, NetworkConfigForPlacement>();
			m_rewardsByPlacement = new Dictionary<string, string>();
		}

		public string NetworkID
		{
			get
			{
				return m_networkID;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}

		public bool TrackingEnabled
		{
			get
			{
				return m_trackingEnabled;
			}
			set
			{
				m_trackingEnabled = value;
			}
		}

		/// <summary>
		/// The network ID is the key under which the publisher looks this manager up.
		/// </summary>
		public string GetManagerID()
		{
			return NetworkID;
		}

		/// Get config object stored for a placement
		public NetworkConfigForPlacement GetConfig(string _placementID)
		{
			NetworkConfigForPlacement config;
			// Returns null when no ad was shown yet for this placement; events built from it then
			// carry a null config.
			if (!m_adConfigsByPlacement.TryGetValue(_placementID, out config)) {
				Core.SW.Logger.Warning("AbstractAdNetworkMgr:: GetConfig() no stored config found for placement: " + _placementID);
				return null;
			}
			Core.SW.Logger.Warning("AbstractAdNetworkMgr:: GetConfig() stored config found for placement: " + _placementID + " --> " + config);
			return config;
		}

		/// Gets the reward stored for a particular config
		public string GetReward(string _placementID)
		{
			string rewardID;
			if (!m_rewardsByPlacement.TryGetValue(_placementID, out rewardID)) {
				Core.SW.Logger.Warning("AbstractAdNetworkMgr:: GetReward() no stored reward found for placement: " + _placementID);
				return null;
			}
			Core.SW.Logger.Warning("AbstractAdNetworkMgr:: GetConfig() stored reward found for placement: " + _placementID + " --> " + rewardID);
			return rewardID;
		}

		/// Publisher calls this to show an ad, passing in the ad config which should contain network specific info (e.g. placement string, ad position etc)
		public void ShowAd(NetworkConfigForPlacement _config)
		{
			// Stored before DoShowAd, because a network may report the result synchronously and
			// the event helpers must find the config.
			m_adConfigsByPlacement[_config.Placement.PlacementID] = _config;
			m_rewardsByPlacement.Remove(_config.Placement.PlacementID);
			Core.SW.Logger.Debug("AbstractAdNetworkMgr:: ShowAd() stored config for placement: " + _config.Placement.PlacementID + " --> " + _config);
			DoShowAd(_config);
		}

		/// Deriving managers can implement this if they need to stop showing an ad manually (e.g. banner ads)
		public virtual void StopShowingAd(NetworkConfigForPlacement _config)
		{}

		/// Publisher calls this if they want to show a video ad and get a reward for already watching it, such an ad can be "skipped"
		public void ShowRewardedVideo(NetworkConfigForPlacement _config, string _rewardID)
		{
			string placementID = _config.Placement.PlacementID;
			m_adConfigsByPlacement[placementID] = _config;
			Core.SW.Logger.Debug("AbstractAdNetworkMgr:: ShowRewardedVideo() stored config for placement: " + placementID + " --> " + _config);
			// The reward is stored under the placement until a later plain ShowAd at the same
			// placement clears it.
			m_rewardsByPlacement[placementID] = _rewardID;
			DoShowRewardedVideo(_config, _rewardID);
		}

		/// Gives information on whether this network will ever be able to play a rewarded video or not, sort of akin to an
		/// SDK version, in other words it indicates whether this is possible *at all*, not whether a reward video is available
		public bool SupportsRewardedVideos()
		{
			return this.SupportedAdTypes.Contains(AdType.AdTypeRewardedVideo);
		}

		// --------------------------- START helper methods derived classes can use to make our ad events ------------------------------------------

		protected void HandleInterstitialAdShown(string _placement)
		{
			// The reward is attached even for interstitials, taken from the latest show at the
			// same placement if that was a rewarded video.
			AdShowResult result = new AdShowResult(GetConfig(_placement), true, GetReward(_placement));
			Core.SW.Logger.Debug("AbstractAdNetworkMgr:: HandleInterstitialAdShown() placement=" + _placement + " --> dispatching " + result);
			DispatchEvent(result);
		}

		protected void HandleAdSkipped(string _placement)
		{
			DispatchEvent(new AdSkip(GetConfig(_placement)));
		}

		protected void HandleAdNotShown(string _placement)
		{
			AdShowResult result = new AdShowResult(GetConfig(_placement), false, GetReward(_placement));
			Core.SW.Logger.Debug("AbstractAdNetworkMgr:: HandleAdNotShown() placement=" + _placement + " --> dispatching " + result);
			DispatchEvent(result);
		}

		protected void HandleAdHidden(string _placement)
		{
			DispatchEvent(new AdHide(GetConfig(_placement)));
		}

		protected void HandleVideoAdStarted(string _placement)
		{
			DispatchEvent(new VideoAdStarted(GetConfig(_placement)));
		}

		protected void HandleVideoAdCompletedSuccessfully(string _placement, string _reward = null)
		{
			NetworkConfigForPlacement config = GetConfig(_placement);
			// The success carries the reward reported by the network, while the show result
			// carries the reward stored at request time; the two may differ.
			VideoAdCompleteSuccess success = new VideoAdCompleteSuccess(config, _reward);
			AdShowResult show = new AdShowResult(config, true, GetReward(_placement));
			Core.SW.Logger.Debug("AbstractAdNetworkMgr:: HandleAdNotShown() placement=" + _placement + " --> dispatching " + success + ", " + show);
			// Success goes first so listeners see the reward before the generic show result.
			DispatchEvent(success);
			// additionally to give the ad show event that we've successfully shown the ad
			DispatchEvent(show);
		}

		protected void HandleVideoAdClosed(string _placement)
		{
			DispatchEvent(new VideoAdClosed(GetConfig(_placement)));
		}

		// --------------------------- END helper methods derived classes can use to make our ad events ------------------------------------------
	}
}
