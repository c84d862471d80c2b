using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;
using System;

namespace ValleRia.Offers {
	/// <summary>
	/// Only displays offers that were never seen, no matter how long ago.
	/// </summary>
	public class EverShownDisplayFilter : AbstractShownDisplayFilter {

		public EverShownDisplayFilter(IEventDispatcher _dispatcher, IPersistentStorage _storage) : base(_dispatcher, _storage) {

		}

		//-----------------------------------------------------------------------------
		// AbstractOfferDisplayFilter IMPLEMENTATION
		//-----------------------------------------------------------------------------

		public override bool ShoulDisplayOffer(Offer _offer) {
			DateTime lastSeenDate = GetLastSeenDate(_offer.OfferID);
			// True only if no show of this offer has ever been recorded in storage.
			return lastSeenDate == DateTime.MinValue;
		}
	}
}
