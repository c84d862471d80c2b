/*
 * Stores in persistent storage, for each offer id, the Unix time the offer was last shown
 * automatically. Subclasses can read it back as a DateTime, where DateTime.MinValue means the
 * offer was never shown.
 */
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;
using System;

namespace ValleRia.Offers {
	public abstract class AbstractShownDisplayFilter : AbstractListeningOfferDisplayFilter {

		/// <summary>
		/// Gives one key per offer; for example, id "spin" becomes "offer_last_seen_spin".
		/// </summary>
		private const string LAST_SEEN_FORMAT = "offer_last_seen_{0}";
		
		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		private IPersistentStorage m_storage;
		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		public AbstractShownDisplayFilter(IEventDispatcher _dispatcher, IPersistentStorage _storage) :base(_dispatcher){
			m_storage = _storage;
		}

		/// <summary>
		/// Sealed so subclasses cannot change what is recorded; each show overwrites the previous
		/// timestamp.
		/// </summary>
		protected sealed override void HandleOfferShown(Offer _offer) {
			m_storage.Set(LastSeenDateKey(_offer.OfferID), (int)DateUtils.GetUNIXTimestamp());
		}

		protected DateTime GetLastSeenDate(string _offerID) {
			// A missing key returns the default -1, which is reported as DateTime.MinValue.
			int timestamp = m_storage.Get<int>(LastSeenDateKey(_offerID), -1);
			if(timestamp == -1) {
				return DateTime.MinValue;
			}
			return DateUtils.dateFromUNIXTimestamp(timestamp);
		}

		private string LastSeenDateKey(string _offerID) {
			return string.Format(LAST_SEEN_FORMAT, _offerID);
		}
	}
}
