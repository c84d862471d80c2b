using System;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Utils.Date;

namespace ValleRia.PromoCampaigns {
	/// <summary>
	/// Abstract class that knows how to keep track of when an offer is shown.
	/// It can easily be derived into of filter that checks if an offer has ever been seen, or if it has been seen in the defined cooldown period.
	/// </summary>
	public abstract class AbstractShownDisplayFilter : AbstractListeningOfferDisplayFilter {

		private const string LAST_SEEN_FORMAT = "promo_event_last_seen_{0}";

		private IPersistentStorage m_storage;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_dispatcher">The game global event dispatcher.</param>
		/// <param name="_storage">The game persistent storage.</param>
		public AbstractShownDisplayFilter(IEventDispatcher _dispatcher, IPersistentStorage _storage) : base(_dispatcher) {
			m_storage = _storage;
		}

		protected sealed override void HandlePromoShown(PromoEvent _event) {
			// Stores seconds as an int timestamp; the cast truncates any fractional part.
			m_storage.Set(LastSeenDateKey(_event.EventID), (int)DateUtils.GetUNIXTimestamp());
		}

		/// <summary>
		/// Returns the last seen date of the promo event with the given ID.
		/// </summary>
		/// <returns>The last seen date of the promo event with the given ID, DateTime.MinValue if it was never seen.</returns>
		/// <param name="_offerID">The identifier of the event for which to return the last seen date.</param>
		protected DateTime GetLastSeenDate(string _offerID) {
			// -1 marks "never seen", so a stored timestamp of -1 would also read as never seen.
			int ts = m_storage.Get(LastSeenDateKey(_offerID), -1);
			if(ts == -1) {
				return DateTime.MinValue;
			}
			// Keys are per event ID, e.g. ID "abc" uses "promo_event_last_seen_abc".
			return DateUtils.dateFromUNIXTimestamp(ts);
		}

		/// <summary>
		/// Returns the key for the given event, relevant for any action taken by this class that uses the persistent storage.
		/// </summary>
		/// <returns>The key to use for storing any data about the given event.</returns>
		/// <param name="_eventID">The ID of the event</param>
		private string LastSeenDateKey(string _eventID) {
			return string.Format(LAST_SEEN_FORMAT, _eventID);
		}
	}
}
