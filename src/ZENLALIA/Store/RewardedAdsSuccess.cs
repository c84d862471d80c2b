/*
 * Event reporting rewarded ad success with a Shown count and a reward ID; FullStoreActionProvider
 * answers it with NullAction.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class RewardedAdsSuccess : Event
	{
		public const string EVENT_ID = "RewardedAdsSuccess";

		private int m_shown;
		private string m_rewardID;
		public RewardedAdsSuccess(int _shown, string _reward) : base("RewardedAdsSuccess")
		{
			m_shown = _shown;
			m_rewardID = _reward;
		}

		public int Shown
		{
			get
			{
				return m_shown;
			}
		}
		public string RewardID
		{
			get
			{
				return m_rewardID;
			}
		}
	}
}
