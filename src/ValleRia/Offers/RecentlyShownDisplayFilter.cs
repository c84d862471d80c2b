using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.PersistentStorage;
using System;
using Logger = ValleRia.Logging.Logger;

namespace ValleRia.Offers {
	/// <summary>
	/// Display filter that filters out a previously shown offer based on its last show date and a recency parameter.
	/// E.g. a slot machine bonus offer with 5-days recency would display the offer only once every five days.
	/// </summary>
	public class RecentlyShownDisplayFilter : AbstractShownDisplayFilter {

		private TimeSpan m_idlePeriod;
		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		public RecentlyShownDisplayFilter(IEventDispatcher _dispatcher, IPersistentStorage _storage, TimeSpan _idlePeriod) 
			: base(_dispatcher, _storage) {
			m_idlePeriod = _idlePeriod;
		}

		//-----------------------------------------------------------------------------
		// IMPLEMENTATION
		//-----------------------------------------------------------------------------
		
		public override bool ShoulDisplayOffer(Offer _offer) {
			DateTime lastSeenDate = GetLastSeenDate(_offer.OfferID);
			Logger.Info(this +" ShoulDisplayOffer " + _offer.OfferID + ", show if " + (DateTime.Now - lastSeenDate) + " >= " + m_idlePeriod, null);
			// For example, with a 5-day idle period, an offer last seen 3 days ago is hidden, and
			// one seen 5 days or more ago is shown. Offers never seen always pass.
			return DateTime.Now - lastSeenDate >= m_idlePeriod;
		}

		public override string ToString() {
			return string.Format("[RecentlyShownDisplayFilter]");
		}
	}
}
