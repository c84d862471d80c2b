using ValleRia.Events;

namespace ValleRia.Offers {
	
	/// <summary>
	/// Event dispatched when an offer is displayed automatically, by the game.
	/// </summary>
	public class OfferShownAutomatically : Event {

		/// <summary>
		/// ID of the event.
		/// </summary>
		public const string EVENT_ID = "OfferShownAutomatically";

		private Offer m_offer;

		/// <summary>
		/// Constructor from shown offer.
		/// </summary>
		/// <param name="_offer">The offer that was shown.</param>
		public OfferShownAutomatically(Offer _offer) : base(EVENT_ID) {
			// The offer is held by reference, so changes to the offer object show through
			// ShownOffer.
			m_offer = _offer;
		}

		/// <summary>
		/// Shown offer getter.
		/// </summary>
		/// <value>The shown offer.</value>
		public Offer ShownOffer {
			get { return m_offer; }
		}

		/// <returns>A string representation of this <see cref="OfferShownAutomatically"/> object.</returns>
		public override string ToString() {
			return string.Format("[OfferShownAutomatically: Offer={0}]", ShownOffer);
		}
	}
}
