/*
 * Runs a sequence of rewarded videos for one placement and reward. Each VideoAdCompleteSuccess
 * counts one shown ad, and once the count reaches the total, the reward action runs and
 * RewardedAdsShownCompletely is dispatched. Refused displays and AdShowAttemptStopped events use
 * up retry cycles; when the cycles run out, RewardedAdsFailedToComplete is dispatched instead.
 * StartShowing subscribes to the publisher and Destroy unsubscribes.
 */
using System;
using ValleRia.Tick;
using UnityEngine;
using ValleRia.Events;
using ValleRia.Ads;
using ValleRia.Ads.Events;
using ZENLALIA.Flow;

namespace ZENLALIA {
    /// <summary>
    /// Contains game logic for displaying and rewarding video ads
    /// </summary>
    public class RewardedAdPlayer : EventDispatcher, IEventReceiver  {
        private IAdPublisher m_ads;

        private int m_totalAds;
        private string m_placementID;
        private string m_reward;
        private int m_maxRetryCycles;
        private int m_adsToBeConsideredEnough;
       
        //observed
        private int m_shownAds = 0;
        private int m_completedRetries = 0;

        public RewardedAdPlayer(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2) {
            // The "enough" threshold starts at the full total until
            // SetNumberOfAdsToBeConsideredEnough narrows it.
            m_totalAds = m_adsToBeConsideredEnough = _totalAds;
            m_placementID = _placementID;
            m_reward = _reward;
            m_maxRetryCycles = _maxRetryCycles;

            m_ads = ValleRia.Application.ServicesByType.GetService<IAdPublisher>();
        }

        public void Destroy() {
            StopListeningToAdUpdates();
        }

        public void SetNumberOfAdsToBeConsideredEnough(int _enough) {
            // Values outside 0 to total fall back to the total. For example, with a total of 3,
            // passing 5 or -1 sets 3.
            if (_enough >= 0 && _enough <= m_totalAds) {
                m_adsToBeConsideredEnough = _enough;
            } else {
                m_adsToBeConsideredEnough = m_totalAds;
            }
        }

        public bool HasEnoughAds {
            get {
                // Compares the publisher's available count for the placement with the threshold,
                // not with the total.
                return m_ads.GetAvailableAdsAtPlacement(m_placementID) >= m_adsToBeConsideredEnough;
            }
        }

        public void StartShowing() {
            //listen to ad updates
            m_ads.AddListener(this);

            //default values
            m_shownAds = 0;
            // Resetting both counters lets one player run the sequence again; the analytics index
            // starts at shownAds + 1 = 1.
            m_completedRetries = 0;

            ZENLALIAAnalytics.instance.DisplayAd(m_placementID, m_reward, m_totalAds,m_shownAds + 1);
            ShowAd();
        }

        public int ShownAds {
            get { return m_shownAds; }
        }

        public int TotalAds {
            get { return m_totalAds; }
        }

        public string RewardID {
            get { return m_reward; }
        }

        public string PlacementID {
            get { return m_placementID; }
        }

        public int MaxRetryCycles {
            get { return m_maxRetryCycles; }
        }

        private void ShowAd() {
			AdDisplayDetails details = m_ads.DisplayRewardedVideoAtPlacement(m_placementID, m_reward);
			if (details.WillDisplay) {
                ZENLALIAAnalytics.instance.AdDisplayAttempt(details, TotalAds, m_shownAds + 1,MaxRetryCycles);
            } else {
                ZENLALIAAnalytics.instance.DisplayAdBlocked(details, TotalAds, m_shownAds + 1, MaxRetryCycles);
                // A refused display sends no ad event, so it ends this attempt here.
                HandleStoppedAttempts();
            }
        }

        private void HandleAdSuccess(VideoAdCompleteSuccess _videoEvent) {
            // With a total of 2, the first success makes the count 1, so the next ad is scheduled;
            // the second makes it 2, which grants the reward.
            m_shownAds++;

            ZENLALIAAnalytics.instance.AdDisplaySuccess(m_placementID, _videoEvent.Network, m_reward, m_totalAds, m_shownAds);
		    if (m_shownAds >= m_totalAds) {
		        GiveReward();
		    } else {
                // The next display is scheduled 10 ms later through TickHelper rather than called
                // inside this event callback.
                TickHelper.SetTimeout(TimeSpan.FromMilliseconds(10), (dt) => ShowAd());
		    }    
        }

        private void HandleAdFailure(AdShowResult _event) {
            // A failure is only logged; it changes no counter. Retries are driven by stopped
            // attempts.
            ZENLALIAAnalytics.instance.AdDisplayFailure(m_placementID, _event.Network, m_reward, m_totalAds, m_shownAds+1);
        }

        private void HandleStoppedAttempts() {
            // The retry counter covers the whole sequence and successes never reset it. With 2
            // cycles, the first stop retries and the second ends with the failure event.
            m_completedRetries++;

            ZENLALIAAnalytics.instance.AdDisplayAttemptsStopped(m_placementID, String.Empty, m_reward, m_totalAds, m_shownAds + 1);

            if (m_completedRetries >= m_maxRetryCycles) {
                var eventNotComplete = new RewardedAdsFailedToComplete(m_reward, m_totalAds, m_shownAds);
                ZENLALIAAnalytics.instance.HandleRewardedAdNotComplete(eventNotComplete);
                DispatchEvent(eventNotComplete);
            } else {
                ZENLALIAAnalytics.instance.AdWillRetry(m_placementID, String.Empty, m_reward, m_totalAds, m_shownAds + 1);
                ShowAd();
            }
        }

        private void GiveReward() {
		    // Unsubscribing first keeps any later ad events from changing the counts once the
		    // reward is granted.
		    StopListeningToAdUpdates();

		    var rewardAction = ActionFactory.CreateRewardedAdAction(m_reward);
		    rewardAction.Execute();

            var eventCompleted = new RewardedAdsShownCompletely(m_reward, m_totalAds, m_shownAds);
            ZENLALIAAnalytics.instance.HandleRewardedAdCompleted(eventCompleted);

            DispatchEvent(eventCompleted);
	    }

        private void StopListeningToAdUpdates() {
            m_ads.RemoveListener(this);
        }

    #region Events

        public void notify(ValleRia.Events.Event _event) {
	    if (_event.type == VideoAdCompleteSuccess.EVENT_ID) {
		    var videoEvent = (VideoAdCompleteSuccess) _event;
		    HandleAdSuccess(videoEvent);
	    } else if (_event.type == AdShowResult.EVENT_ID) {
		    var showEvent = _event as AdShowResult;
		    // Successful show results are ignored here, because progress is counted on
		    // VideoAdCompleteSuccess.
		    if (!showEvent.Success) {
				HandleAdFailure(showEvent);
		    }
	    } else if (_event.type == AdShowAttemptStopped.EVENT_ID) {
			HandleStoppedAttempts();
	    }
    }
        #endregion
    }
}
