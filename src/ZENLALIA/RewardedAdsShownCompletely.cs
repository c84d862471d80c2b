/*
 * Carries the reward ID, total ads and ads shown when a rewarded sequence reaches its total and
 * the reward is granted.
 */
using ValleRia.Events;

namespace ZENLALIA {
	public class RewardedAdsShownCompletely : Event {
        /// <summary>
        /// Listeners compare Event.type with this ID before casting to this class.
        /// </summary>
        public const string EVENT_ID = "RewardedAdsShownCompletely";

		private int m_totalAds;
		private int m_shownAds;
		private string m_rewardID;

		public RewardedAdsShownCompletely(string _reward, int _total, int _shown) : base(EVENT_ID) {
			m_rewardID = _reward;
			m_totalAds = _total;
			m_shownAds = _shown;
		}

		public int TotalAds {
			get { return m_totalAds; }
		}

		public int ShownAds {
			get { return m_shownAds; }
		}

		public string RewardID {
			get { return m_rewardID; }
		}
	}
}
