using System.Collections.Generic;
using ValleRia.Core;

namespace ValleRia.PromoCampaigns {

	/// <summary>
	/// A promo event priority provider that uses the active events from the promo meta storage, in their stored order.
	/// </summary>
	public class StandardPromoEventPriorityProvider : IPromoEventPriorityProvider {
		
		private IPromoMetaStorage m_storage;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_storage">The storage.</param>
		public StandardPromoEventPriorityProvider(IPromoMetaStorage _storage) {
			m_storage = _storage;
		}

		/// <returns>All active promotional events found in the underlying meta storage.</returns>
		public IList<PromoEvent> ActiveEventsByPriority {
			// Order comes from the storage itself; no sorting happens here.
			get { return m_storage.ActiveEvents; }
		}

		/// <returns>The first element of the currently active events.</returns>
		public PromoEvent FirstEvent {
			get {
				var events = ActiveEventsByPriority;
				// Returns null when nothing is active.
				return events.Count > 0 ? events[0] : null;
			}
		}
	}
}
