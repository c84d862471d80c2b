/*
 * Wraps an AdPublisher so the game can display, cache and count ads. At construction it registers
 * every network manager and placement from the setup and subscribes itself to the publisher's
 * events. Plain display requests go through a global filter and are logged to analytics, while
 * rewarded requests pass straight through. In notify, incoming events are logged to analytics and,
 * around video ads, they pause the background music, lay a touch-blocking overlay over the scene
 * and suspend back-button handlers on Windows platforms. Every event is then re-dispatched to this
 * object's own listeners.
 */
using System;
using System.Collections.Generic;
using ValleRia.Core;
using UnityEngine;
using ValleRia.Ads;
using ValleRia.Ads.Events;
using ValleRia.Events;
using ValleRia.Application;

namespace ZENLALIA {
public class Ads : EventDispatcher, IAdPublisher {
    private IGlobalAdFilter m_globalFilter;
    private AdPublisher m_ads;
    private List<GameObject> m_touchesBlockers = new List<GameObject>();
    private List<Action> m_backHandlers = new List<Action>();

    public Ads(AdPublisher _publisher, IGlobalAdFilter _globalFilter, IAdSetup _setup) {
        m_ads = _publisher;
        m_globalFilter = _globalFilter;
        // Subscribing here is what routes the publisher's ad events into notify below.
        m_ads.AddListener(this);

        RegisterNetworks(_setup.AllManagers);
        RegisterPlacements(_setup.AllPlacements);
    }

    private void RegisterNetworks(IEnumerable<AbstractAdNetworkMgr> _managers) {
        foreach (var manager in _managers) {
            m_ads.AddManager(manager);
        }
    }

    private void RegisterPlacements(IEnumerable<AdPlacement> _placements) {
        foreach (var placement in _placements) {
            m_ads.AddPlacement(placement);
        }
    }

    public AdPlacement GetAdPlacement(string _placementID) {
        return m_ads.GetAdPlacement(_placementID);
    }

#region Display
    public AdDisplayDetails DisplayAdAtPlacement(string _placementID, string _networkID = null) {
        // The filter is checked before anything else, so a refused request records no analytics.
        // The returned details carry a message naming the filter through its string form.
        if (!m_globalFilter.AllowAds(GetAdPlacement(_placementID))) {
            return new AdDisplayDetails(null,
                                        String.Empty,
                                        String.Empty,
                                        false,
                                        "Not allowed to display ads by " + m_globalFilter);
        }

        // Records the request before the publisher is asked, with a null reward and zero counts.
        ZENLALIAAnalytics.instance.DisplayAd(_placementID, null, 0, 0);
        
        var adDetails = m_ads.DisplayAdAtPlacement(_placementID, null);
        SW.Logger.Debug("DisplayAdAtPlacement, willDisplay=" + adDetails.WillDisplay + ", message=" + adDetails.Message);

        // The publisher's answer decides whether an attempt or a block is recorded.
        if (adDetails.WillDisplay) {
            ZENLALIAAnalytics.instance.AdDisplayAttempt(adDetails, 0, 0, 0);
        } else {
            ZENLALIAAnalytics.instance.DisplayAdBlocked(adDetails, 0, 0, 0);
        }

        return adDetails;
    }

    /// <summary>
    /// Bypasses the global filter and records no analytics here, unlike DisplayAdAtPlacement.
    /// </summary>
    public AdDisplayDetails DisplayRewardedVideoAtPlacement(string _placementID, string _rewardID, string _networkID = null) {
        var adDetails = m_ads.DisplayRewardedVideoAtPlacement(_placementID, _rewardID, _networkID);
        SW.Logger.Debug("DisplayRewardedVideoAtPlacement, message=" + adDetails.Message);
        return adDetails;
    }
#endregion

    public bool CacheAdAtPlacement(string _placementID, string _networkID = null) {
        return m_ads.CacheAdAtPlacement(_placementID, _networkID);
    }

    public int GetAvailableAdsAtPlacement(string _placementID, string _networkID = null) {
        return m_ads.GetAvailableAdsAtPlacement(_placementID, _networkID);
    }

    public void StopDisplayingAdForPlacement(string _placementID) {
        m_ads.StopDisplayingAdForPlacement(_placementID);
    }

    public void CacheAllAds() {
        m_ads.CacheAllAds();
    }

    public void notify(ValleRia.Events.Event _event) {
        SW.Logger.Info("Event received in Ads: <color=#ffffff><b>" + _event + "</b></color>");

        if (_event.type == AdShowResult.EVENT_ID) {
            var result = (AdShowResult) _event;

            // Only results without a reward ID reach analytics here. Rewarded results are still
            // forwarded below.
            if (result.RewardID == null) {
                if (result.Success) {
                    ZENLALIAAnalytics.instance.AdDisplaySuccess(result.Placement, result.Network, null, 0, 0);
                    SW.Logger.Info("Ads: Ad displayed OK");
                } else {
                    ZENLALIAAnalytics.instance.AdDisplayFailure(result.Placement, result.Network, null, 0, 0);
                    SW.Logger.Info("Ads: Ad display Failed");
                }
            } 
        } else if (_event.type == AdSkip.EVENT_ID) {
            var skipEvent = _event as AdSkip;
            ZENLALIAAnalytics.instance.AdSkipped(skipEvent.Placement, skipEvent.Network, null, 0, 0);
            // A skip restores input the same way a video close does.
            UnblockTouches();
            EnableBackButton();
        } else if (_event.type == VideoAdStarted.EVENT_ID) {
			SW.Logger.Info("Ads: Video ad started. Will now pause the bg music.");
			SoundManager.instance.PauseBGmusic();
            // Video playback blocks touches and suspends the back button; VideoAdClosed or AdSkip
            // undoes both.
            BlockTouches();
            DisableBackButton();
		} else if (_event.type == VideoAdClosed.EVENT_ID) {
			SW.Logger.Info("Ads: Video ad closed. Will now resume the bg music.");
			SoundManager.instance.ResumeBGmusic();
            UnblockTouches();
            EnableBackButton();
        } else if (_event.type == VideoAdCompleteSuccess.EVENT_ID) {
			var videoEvent = (VideoAdCompleteSuccess) _event;
		    SW.Logger.Info("Ads: Video ad completed");
	    	if (videoEvent.Reward != null) {
			    SW.Logger.Info("Ads: User should get the reward for: " + videoEvent.Reward);
		    }
        }

        // Every event, matched above or not, is forwarded to this object's own listeners.
        DispatchEvent(_event);
    }

    /// <summary>
    /// Instantiates the overlay prefab from Resources as a child of the current scene's GameObject,
    /// placed at z = -30. The instance is kept in the list so UnblockTouches can destroy it.
    /// </summary>
    private void BlockTouches() {
        GameObject currentScene = GetCurrentScene();
        GameObject b = Resources.Load<GameObject>("Prefabs/Panels/FakeFullScreenBG");
        GameObject fakeBg = NGUITools.AddChild(currentScene, b);
        fakeBg.transform.localPosition = new Vector3(0f, 0f, -30f);
        m_touchesBlockers.Add(fakeBg);
    }

    private void UnblockTouches() {
        // Destroys each overlay tracked in the list.
        m_touchesBlockers.ForEach(blocker => UnityEngine.Object.Destroy(blocker));
    }

    private void DisableBackButton() {
        if (SW.PlatformIsWindows || SW.PlatformIsWindowsPhone) {
            // Moves the current back handlers into storage and installs an empty list, so pressing
            // back does nothing while a video plays. Other platforms are left untouched.
            m_backHandlers.AddRange(HardKeyInput.instance.OnBack);
            HardKeyInput.instance.SetOnBack(new List<Action>());
        }
    }

    private void EnableBackButton() {
        if (SW.CurrentPlatform == PlatformConsts.Platform.WINDOWS || SW.CurrentPlatform == PlatformConsts.Platform.WINDOWS_PHONE) {
            // Appends the stored handlers back and clears the store, so a second call adds
            // nothing.
            HardKeyInput.instance.OnBack.AddRange(m_backHandlers);
            m_backHandlers.Clear();
        }
    }

    private GameObject GetCurrentScene() {
        // If the current scene is not a MonoBehaviour, the as-cast yields null and the next line
        // throws.
        var scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
        return scene.gameObject;
    }
}
}
