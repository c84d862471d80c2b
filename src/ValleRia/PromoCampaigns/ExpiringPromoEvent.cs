using System;
namespace ValleRia.PromoCampaigns {

	/// <summary>
	/// This class represents a tuple of actual event and its expiration date.
	/// </summary>
	public sealed class ExpiringPromoEvent : AbstractPromotionalItem {

		private PromoEvent m_promo;
		private string m_displayName;

		/// <summary>
		/// Constructor from passed parameters.
		/// </summary>
		/// <param name="_promo">The event.</param>
		/// <param name="_expDate">The expiration date.</param>
		/// <param name="_displayName">The name of the event in the current language. <seealso cref="ILocalizer.CurrentLanguage"/></param>
		public ExpiringPromoEvent(PromoEvent _promo, DateTime _expDate, string _displayName) : base(_expDate) {
			// Event ID, display action and meta are read through from the wrapped event, so it
			// must not be null.
			m_promo = _promo;
			m_displayName = _displayName;
		}

		/// <summary>
		/// EventID getter.
		/// </summary>
		/// <value>The underlying event's ID.</value>
		public string EventID {
			get { return m_promo.EventID; }
		}

		/// <summary>
		/// DisplayActionType getter.
		/// </summary>
		/// <value>The underlying event's display action type.</value>
		public string DisplayActionType {
			get { return m_promo.DisplayActionType; }
		}
		
		/// <summary>
		/// Name getter.
		/// </summary>
		/// <value>The display name of the event in the current language.</value>
		public string DisplayName {
			get { return m_displayName; }
		}
		
		/// <summary>
		/// Meta getter.
		/// </summary>
		/// <value>The underlying event's meta.</value>
		public PromoEventMeta Meta {
			get { return m_promo.Meta; }
		}
		
		/// <summary>
		/// Promo object getter
		/// </summary>
		/// <value>The underlying event.</value>
		public PromoEvent PromoObj {
			get { return m_promo; }
		}
		
		/// <returns>A string representation of this <see cref="ExpiringPromoEvent"/> object.</returns>
		public override string ToString() {
			return string.Format("[ExpiringPromoEvent: Promo={0}, ExpidationDate={1}]", m_promo, ExpirationDate);
		}
	}
}
