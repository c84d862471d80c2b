using ValleRia.Ads.Events;
using ValleRia.Collections;
using ValleRia.Core;
using ValleRia.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Tick;
using ValleRia.Logging;

namespace ValleRia.Ads
{
	/// <summary>
	/// Serves as the central place for the entire system, from implementations by the consumer of the library
	/// to the various ad managers. This class can also be used as the target for events published throughout the system.
	/// Instantiate this class once in your application, add the network callback listeners, set your ad config data
	/// and then you can forget about it and simply use publishe's
	/// 
	/// DisplayAdAtPlacement method to show ad's from anywhere in your code           
	/// </summary>
	public class AdPublisher: EventDispatcher, IAdPublisher, IAdTypeSupportProvider, IEventReceiver, ITickListener
	{
		/// <summary>
		/// Only these event types are passed on to this publisher's listeners.
		/// </summary>
		readonly IList<string> m_supportedEvents = new List<string>{ AdShowResult.EVENT_ID, AdHide.EVENT_ID, AdSkip.EVENT_ID, AdShowAttemptStopped.EVENT_ID, VideoAdStarted.EVENT_ID, VideoAdCompleteSuccess.EVENT_ID, VideoAdClosed.EVENT_ID};

		private Dictionary<string, AdPlacement> m_placements;
		private Supervisor<AbstractAdNetworkMgr> m_supervisor;
		private Dictionary<string, AdDisplayDetails> m_lastAdDetailsByPlacement;
		private AdDisplayDetails m_lastAdDetails;
		private IRetryPolicy m_retryPolicy;

		public AdPublisher()
		{
			m_placements = new Dictionary<string, AdPlacement>();
			m_lastAdDetailsByPlacement = new Dictionary<string, AdDisplayDetails>();
			m_lastAdDetails = null;
			m_supervisor = new Supervisor<AbstractAdNetworkMgr>();
			// All networks are retried by default until another policy is set.
			m_retryPolicy = new AllNetworksPolicy();
		}

		public IRetryPolicy RetryPolicy
		{
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("Retry policy cannot be null.");
				}
				else
				{
					m_retryPolicy = value;
				}
			}
		}

		/// Registers a placement under its placement ID
		public void AddPlacement(AdPlacement _placement)
		{
			// Throws when the ID is already registered; a placement cannot be replaced.
			m_placements.Add(_placement.PlacementID, _placement);
		}

		public void AddManager(AbstractAdNetworkMgr _mgr)
		{
			if(_mgr == null)
				return;
			m_supervisor.Add(_mgr);
			// The publisher listens to each manager so it can redispatch events and run retries.
			_mgr.AddListener(this);
		}

		public void RemoveManager(AbstractAdNetworkMgr _mgr)
		{
			if(_mgr == null)
				return;
			m_supervisor.Remove(_mgr);
			_mgr.RemoveListener(this);
		}

		public void RemoveManager(string _mgrID)
		{
			RemoveManager(GetManagerByID(_mgrID));
		}

		/// Retrieves the manager with the given identifier.
		/// <param name="_id">Identifier.</param>
		public AbstractAdNetworkMgr GetManagerByID(string _id)
		{
			return m_supervisor.GetItem(_id);
		}

		/// Returns the IDs of all registered ad placements
		public IList<string> GetAllPlacementIDs()
		{
			return m_placements.Keys.ToList();
		}

		/// Returns the placement registered under the given ID, or null if there is none
		public AdPlacement GetAdPlacement(string _placementID)
		{
			AdPlacement config;
			if (!m_placements.TryGetValue(_placementID, out config))
			{
				return null;
			}
			return config;
		}

		/// <summary>
		/// Displays an ad at the specified placement on the preffered network (if _networkID is not null) or what
		/// ever network the system deems best to return
		/// </summary>
		/// <returns>The details of the ad to be shown or a failure</returns>
		/// <param name="_placementID">Placement identifier.</param>
		/// <param name="_networkID">Preffered network to use. Pass in null to let the SDK decide</param>
		public AdDisplayDetails DisplayAdAtPlacement(string _placementID, string _networkID = null)
		{
			return DoDisplayAdAtPlacement (_placementID, _networkID, false);
		}

		/// <summary>
		/// Similar to DisplayAdAtPlacement, but used to show video ads for which the player can potentially receive a reward
		/// for watching the video all the way through
		/// </summary>
		/// <returns>The rewarded video at placement.</returns>
		/// <param name="_placementID">Placement identifier.</param>
		/// <param name="_rewardID">Reward identifier as specified in ad settings</param>
		/// <param name="_networkID">Network identifier.</param>
		public AdDisplayDetails DisplayRewardedVideoAtPlacement(string _placementID, string _rewardID, string _networkID = null)
		{
			return DoDisplayRewardedVideoAtPlacement (_placementID, _rewardID, _networkID, false);
		}

		/// <summary>
		/// Retries pass _isRetry so the policy's per-attempt state is not reset.
		/// </summary>
		private AdDisplayDetails DoDisplayAdAtPlacement(string _placementID, string _networkID = null, bool _isRetry = false)
		{
			AdDisplayDetails adDetails = SelectMgrToDisplayAt(_placementID, _networkID);
			if(adDetails.Config != null)
			{
				m_lastAdDetailsByPlacement[_placementID] = adDetails;
				try
				{
					// Banners never become the last-ad target for retries; the try guards against
					// a null placement.
					if(adDetails.Config.Placement.AdType != AdType.AdTypeBanner)
					{
						m_lastAdDetails = adDetails;
					}
				}
				catch(Exception)
				{
				}

				AbstractAdNetworkMgr mgr = GetAdMgr(adDetails.Config.NetworkID);
				if(mgr == null)
				{
					SW.Logger.Warning("Attempted to display ad on non-registered manager=" + adDetails.Config.NetworkID);
					return adDetails;
				}
				SW.Logger.Debug("[AdPublisher] Attempting to show ad on "+mgr.GetManagerID()+", at placement: "+_placementID+", with ad type: "+adDetails.Config.AdType);
				if(!_isRetry)
					m_retryPolicy.ResetForNewDisplayAttempt(adDetails.Config);
				// The show is deferred one tick so the caller receives the details and can
				// subscribe before any result event fires.
				TickHelper.SetTimeout(1, delegate(float _dt) {
					mgr.ShowAd(adDetails.Config);
				});
			}
			else
			{
				Logger.Debug("Will not display ad. " + adDetails);
			}
			return adDetails;
		}

		private AdDisplayDetails DoDisplayRewardedVideoAtPlacement(string _placementID, string _rewardID, string _networkID = null, bool _isRetry = false)
		{
			AdDisplayDetails adDetails = SelectMgrToDisplayAt(_placementID, _networkID);
			// The reward is set before the config check so failed details still carry it.
			adDetails.RewardID = _rewardID;
			if(adDetails.Config != null)
			{
				m_lastAdDetailsByPlacement[_placementID] = adDetails;
				// Unlike plain ads, every rewarded video becomes the retry target.
				m_lastAdDetails = adDetails;

				AbstractAdNetworkMgr mgr = GetAdMgr(adDetails.Config.NetworkID);
				if(mgr == null)
				{
					SW.Logger.Warning("Attempted to display rewarded video ad on non-registered manager=" + adDetails.Config.NetworkID + " placement=" + _placementID);
					return adDetails;
				}
				SW.Logger.Info("[AdPublisher] Rewarded video should now start on "+mgr+", id="+mgr.GetManagerID()+", at placement: "+_placementID+", with reward: "+_rewardID);
				if(!_isRetry)
					m_retryPolicy.ResetForNewDisplayAttempt(adDetails.Config);
				TickHelper.SetTimeout(1, delegate(float _dt) {
					mgr.ShowRewardedVideo(adDetails.Config, _rewardID);
				});
			}
			else
			{
				Logger.Debug("Will not display ad. " + adDetails);
			}
			return adDetails;
		}

		/// Asks the managers to cache an ad for a placement, optionally only on a particular network
		public bool CacheAdAtPlacement(string _placementID, string _networkID = null)
		{
			AdPlacement config;
			if (!m_placements.TryGetValue(_placementID, out config))
			{
				return false;
			}
			if (_networkID != null)
			{
				AbstractAdNetworkMgr mgr = GetAdMgr(_networkID);

				if (mgr == null)
				{
					SW.Logger.Warning("Attempted to cache ad on non-registered manager=" + _networkID + " for placement: " + _placementID);
					return false;
				}

				// want an ad on a particular network my friend?
				foreach (NetworkConfigForPlacement netConfig in config.AllNetConfigs)
				{
					if (netConfig.NetworkID == _networkID)
					{
						mgr.CacheAd(netConfig);
						return true;
					}
				}
				return false;
			}

			foreach (NetworkConfigForPlacement netConfig in config.AllNetConfigs)
			{
				AbstractAdNetworkMgr mgr = GetAdMgr (netConfig.NetworkID);

				if (mgr == null)
				{
					SW.Logger.Warning("Attempted to cache ad on non-registered manager=" + netConfig.NetworkID + " for placement: " + _placementID);
					continue;
				}
				mgr.CacheAd (netConfig);
			}
			// True when at least one config exists, even if every manager was missing.
			return config.AllNetConfigs.Count > 0;
		}

		/// Returns the number of currently available ads for a placement, if networkID is provided then only checks a particular network -- either 0 or 1
		public int GetAvailableAdsAtPlacement(string _placementID, string _networkID = null)
		{
			AdPlacement config;
			if (!m_placements.TryGetValue(_placementID, out config))
			{
				return 0;
			}
			int count = 0;
			Logger.Debug("GetAvailableAdsAtPlacement("+_placementID+")");
			foreach (NetworkConfigForPlacement netConfig in config.AllNetConfigs)
			{
				AbstractAdNetworkMgr mgr = GetAdMgr (netConfig.NetworkID);
				// A requested network short-circuits on its first matching config, giving 0 or 1;
				// if none matches, all networks are counted instead.
				if(_networkID != null && netConfig.NetworkID == _networkID)
				{
					if(mgr == null)
						return 0;
					else
					{
						return mgr.HasAvailableAd(netConfig) ? 1 : 0;
					}
				}
				if(mgr == null)
				{
					Logger.Warning("Ignoring network, because manager does not exist:"+netConfig.NetworkID);
					continue; // some networks require special app installations that may not have been initialized properly, gotta check before accessing them
				}
				if (mgr.HasAvailableAd(netConfig))
				{
					count++;
				}
			}
			return count;
		}

		public void CacheAllAds()
		{
			foreach (var pair in m_placements)
			{
				CacheAdAtPlacement (pair.Key);
			}
		}

		public void StopDisplayingAdForPlacement(string _placementID)
		{
			AdPlacement config;
			if (!m_placements.TryGetValue(_placementID, out config))
			{
				return;
			}
			foreach (NetworkConfigForPlacement netConfig in config.AllNetConfigs)
			{
				AbstractAdNetworkMgr mgr = GetAdMgr(netConfig.NetworkID);

				if (mgr == null)
				{
					Logger.Error("StopDisplayingAdForPlacement: Ad Manager does not exist, id="+netConfig.NetworkID);
					continue; // some networks require special app installations that may not have been initialized properly, gotta check before accessing them
				}
				mgr.StopShowingAd(netConfig);
			}
		}

		/// Retrieves a particular manager by a network id (e.g. "chartboost", "iad", "revmob" etc)
		private AbstractAdNetworkMgr GetAdMgr(string _networkID)
		{
			return m_supervisor.GetItem(_networkID);
		}

		private AdDisplayDetails SelectMgrToDisplayAt(string _placementID, string _networkID = null)
		{
			AdPlacement config;

			if (!m_placements.TryGetValue(_placementID, out config))
			{
				// Failed details always have a null Config and WillDisplay false; the display
				// methods check Config.
				return new AdDisplayDetails(null, _placementID, null, false,"AdPublisher: No such ad placement: " + _placementID);
			}

			AdAvailability availability = config.CanShowAd();
			if (!availability.Available)
			{
				return new AdDisplayDetails(null, _placementID, null, false, "AdPublisher: Cannot show an ad at: " + _placementID + ", reason="+availability.Reason);
			}

			// The placement is handed this publisher so it can ask which networks support its ad
			// type.
			NetworkConfigForPlacement networkConfig = config.GetNetworkConfig(this, _networkID);
			if (networkConfig == null)
			{
				return new AdDisplayDetails(null, _placementID, null, false, "AdPublisher: No config for placement: " + _placementID);
			}

			return new AdDisplayDetails(networkConfig, _placementID, null, true, string.Empty);
		}

		public bool NetworkSupportsAdType(string _networkID, AdType _adType)
		{
			AbstractAdNetworkMgr mgr = GetAdMgr(_networkID);
			if(mgr == null)
				return false;
			return mgr.SupportedAdTypes.Contains(_adType);
		}

		private AdPlacement GetPlacement(string _id)
		{
			AdPlacement placement;
			if (!m_placements.TryGetValue(_id, out placement))
			{
				return null;
			}
			return placement;
		}

		#region IEventReceiver functions

		public void notify(Event _event)
		{
			if(m_supportedEvents.Contains(_event.type))
			{
				AbstractAdEvent ade = (AbstractAdEvent)_event;
				Core.SW.Logger.Info("AdPublisher received and redispatching event: "+_event.type+" at placement: "+ade.Placement+" on network: "+ade.Network);
				DispatchEvent(_event);
			}

			// see if we need to make other listeners aware of the result of our ad showing attempt (e.g. AdRandomizer class might need to know)
			if (_event.type == AdShowResult.EVENT_ID) {
				AdShowResult res = (AdShowResult)_event;
				AdPlacement placement = GetPlacement (res.Placement);
				if(placement != null)
					placement.HandleAdShow (res);
				if (!res.Success) {
					SW.Logger.Warning ("Ad " + res.Placement + " on network " + res.Network + " failed to display.");
					// The failure is recorded before ShouldRetry so the policy can count this
					// network as tried.
					m_retryPolicy.HandleFailedAdDisplay(res.Config);
					// cache any managers that need to be cached after we verified the failed nature of the ad display request (e.g. caching happens to be possilbe)
					GetManagerByID(res.Config.NetworkID).CacheAd (res.Config);
					// verify if we might want to try and show another ad if the manager failed to do so and dispatched an AdShowResult = false
					if(m_retryPolicy.ShouldRetry(res.Config))
					{
						// The retry waits one tick instead of running inside the failing network's
						// callback.
						SW.TickAgent.AddListenerOnce (this);
						SW.Logger.Debug("Added a listener to TickAgent. Will retry to show the ad on the next tick.");
					}
					else
					{
						SW.Logger.Debug("Retry policy says we shouldn't try to show another ad at this point.");
						DispatchEvent(new AdShowAttemptStopped(res.Config));
					}
				}
			}
		}

		/// <summary>
		/// Retries the last non-banner ad on its last network; the placement's own selection may
		/// choose differently.
		/// </summary>
		private void HandleRetryShowAd()
		{
			bool retryFailed = false;
			if (m_lastAdDetails != null && m_lastAdDetails.Config != null && m_lastAdDetails.Config.Placement != null)
			{
				string placementID = m_lastAdDetails.Config.Placement.PlacementID;
				AdDisplayDetails retryDetails;
				if(m_lastAdDetails.Config.AdType == AdType.AdTypeRewardedVideo)
					retryDetails = DoDisplayRewardedVideoAtPlacement (placementID, m_lastAdDetails.RewardID, m_lastAdDetails.Config.NetworkID, true);
				else
					retryDetails = DoDisplayAdAtPlacement(placementID, m_lastAdDetails.Config.NetworkID, true);
				retryFailed = !retryDetails.WillDisplay;

				SW.Logger.Debug("  will attempt to display an ad of type: "+m_lastAdDetails.Config.AdType+" ---> willDisplay="+retryDetails.WillDisplay);
			}
			else
			{
				// Stopped is dispatched with a null config, so listeners must handle that.
				retryFailed = true; // haven't tried to show anything yet
			}
			if(retryFailed)
			{
				SW.Logger.Debug("retryFailed=true, will now dispatch AdShowAttemptStopped()");
				DispatchEvent(new AdShowAttemptStopped(null));
			}
		}

		#endregion

		/// <summary>
		/// Called only once per failed attempt, because the listener was added with
		/// AddListenerOnce.
		/// </summary>
		public void Tick(float _dt)
		{
			HandleRetryShowAd();
		}
	}
}
