/*
 * Carries the reward ID, total ads and ads actually shown when a rewarded sequence ends without
 * enough completed videos.
 */
using ValleRia.Events;

namespace ZENLALIA {
	public class RewardedAdsFailedToComplete : Event {
        /// <summary>
        /// Listeners compare Event.type with this ID before casting to this class.
        /// </summary>
        public const string EVENT_ID = "RewardedAdsFailedToComplete";

		private int m_totalAds;
		private int m_shownAds;
		private string m_rewardID;

		public RewardedAdsFailedToComplete(string _reward, int _total, int _shown) : base(EVENT_ID) {
			m_rewardID = _reward;
			m_totalAds = _total;
			m_shownAds = _shown;
		}

		public int ShownAds {
			get { return m_shownAds; }
		}

		public int TotalAds {
			get { return m_totalAds; }
		}

		public string RewardID {
			get { return m_rewardID; }
		}
	}
}
