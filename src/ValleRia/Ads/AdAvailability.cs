namespace ValleRia.Ads
{
	/// Convenience wrapper for indicating an ad's availability, a reason for unavailability can also be provided
	public class AdAvailability
	{
		private bool m_available;
		private string m_reason;

		/// <summary>
		/// The reason is meaningful only when the ad is unavailable.
		/// </summary>
		public AdAvailability(bool _available, string _reason = "")
		{
			m_available = _available;
			m_reason = _reason;
		}

		public bool Available
		{
			get
			{
				return m_available;
			}
		}

		public string Reason
		{
			get
			{
				return m_reason;
			}
		}
	}
}
