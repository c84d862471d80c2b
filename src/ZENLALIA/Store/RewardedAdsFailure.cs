using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class RewardedAdsFailure : Event
	{
		/// <summary>
		/// The id and base name are distinct from RewardedAdsSuccess, so listeners matching by id
		/// can tell the two apart.
		/// </summary>
		public const string EVENT_ID = "RewardedAdsFailure";

		private int m_shown;
		private int m_total;
		private string m_rewardID;
		/// <summary>
		/// Shown and total are kept as given, with no range check.
		/// </summary>
		public RewardedAdsFailure(int _shown, int _total, string _reward) : base(EVENT_ID)
		{
			m_shown = _shown;
			m_total = _total;
			m_rewardID = _reward;
		}

		public int Shown
		{
			get
			{
				return m_shown;
			}
		}
		public int Total
		{
			get
			{
				return m_total;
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
