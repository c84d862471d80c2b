/*
 * A display filter that lets an offer through only while the offer manager reports it active,
 * looking it up by offer id. It keeps no state of its own and does not listen for shown events, so
 * its answer depends only on the manager's state at the moment of the call.
 */
using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ValleRia.Offers {
	/// <summary>
	/// Only displays offers that are in the "active time period" configured in the metadata.
	/// </summary>
	public class IsActiveDisplayFilter : IOfferDisplayFilter {

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------

		private IOfferMgr m_offerMgr;
		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		public IsActiveDisplayFilter(IOfferMgr _mgr) {
			// The manager is held by reference and queried on every ShoulDisplayOffer call, so
			// changes to it take effect at once.
			m_offerMgr = _mgr;
		}

		//-----------------------------------------------------------------------------
		// PUBLIC - AbstractOfferDisplayFilter IMPLEMENTATION
		//-----------------------------------------------------------------------------
		
		public bool ShoulDisplayOffer(Offer _offer) {
			// Only the offer id is passed on; no other property of the offer is considered.
			return OfferMgr.IsOfferActive(_offer.OfferID);
		}

		//-----------------------------------------------------------------------------
		// PROPERTIES
		//-----------------------------------------------------------------------------

		private IOfferMgr OfferMgr {
			get { return m_offerMgr; }
		}

		//-----------------------------------------------------------------------------
		// TO STRING METHOD
		//-----------------------------------------------------------------------------

		public override string ToString() {
			return string.Format("[IsActiveDisplayFilter]");
		}
	}
}
