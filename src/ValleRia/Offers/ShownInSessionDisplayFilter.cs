using ValleRia.Events;
using ValleRia.Collections;
using System;
using System.Collections.Generic;
using Logger = ValleRia.Logging.Logger;

namespace ValleRia.Offers {

	/// <summary>
	/// Display filter that limits the number of time an offer is shown to the player in a session.
	///
	/// Useful for limited-time offers, where the designers don't want to overwhelm the player by showing him the same 
	/// offer multiple times.
	/// </summary>
	public class ShownInSessionDisplayFilter : AbstractListeningOfferDisplayFilter {

		/// <summary>
		/// Held only in memory, so it resets when this object is recreated. Duplicate IDs may be
		/// added, and Contains is linear.
		/// </summary>
		private IList<string> m_seenInSession;
		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		public ShownInSessionDisplayFilter(IEventDispatcher _dispatcher) : base(_dispatcher) {
			m_seenInSession = new List<string>();
		}

		//-----------------------------------------------------------------------------
		// IMPLEMENTATION
		//-----------------------------------------------------------------------------
		
		public override bool ShoulDisplayOffer(Offer _offer) {
			return !m_seenInSession.Contains(_offer.OfferID);
		}

		//-----------------------------------------------------------------------------
		// AbstractListeningOfferDisplayFilter IMPLEMENTATION
		//-----------------------------------------------------------------------------

		protected override void HandleOfferShown(Offer _offer) {
			// Any single automatic show hides the offer for the rest of this instance's life.
			m_seenInSession.Add(_offer.OfferID);
		}

		public override string ToString() {
			return string.Format("[ShownInSessionDisplayFilter OffersSeenInSession={0}]", m_seenInSession.Dump());
		}
	}
}
