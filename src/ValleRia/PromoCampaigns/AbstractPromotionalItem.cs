using System;
using ValleRia.Utils.Time;

namespace ValleRia.PromoCampaigns {
	
	/// <summary>
	/// An abstract implementation for a promotional item.
	/// </summary>
	public abstract class AbstractPromotionalItem : ITimeExpiringItem {
		
		private bool m_expires;
		private DateTime m_expirationDate;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_expirationDate">The date/time after which this promotional item shouldn't be accessible, in UTC, expressed in GMT+0:00.</param>
		public AbstractPromotionalItem(DateTime _expirationDate) {
			m_expirationDate = _expirationDate;
			// Only dates less than 365 days from now count as expiring; past dates also give true
			// because the difference is negative.
			m_expires = m_expirationDate - DateTime.UtcNow < TimeSpan.FromDays(365.0);
		}

		/// <summary>
		/// Expires getter.
		/// </summary>
		/// <value>Whether or not this promo expires.</value>
		public bool Expires {
			get { return m_expires; }
		}
		/// <summary>
		/// Expiration date getter
		/// </summary>
		/// <value>The best available expiration date.</value>
		public DateTime ExpirationDate {
			get { return m_expirationDate; }
		}
	}
}
