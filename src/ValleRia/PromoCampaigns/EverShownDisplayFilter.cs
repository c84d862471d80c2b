using System;
using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ValleRia.PromoCampaigns {
	
	/// <summary>
	/// This class filters out offers that have been shown at least once by the game.
	/// </summary>
	public class EverShownDisplayFilter : AbstractShownDisplayFilter {
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_dispatcher">The game global event dispatcher.</param>
		/// <param name="_storage">The game persistent storage.</param>
		public EverShownDisplayFilter(IEventDispatcher _dispatcher, IPersistentStorage _storage) : base(_dispatcher, _storage) {
		}

		/// <summary>
		/// Returns true if the given offer should be displayed, false otherwise.
		/// </summary>
		/// <param name="_event">The promo event to check for display eligibility.</param>
		public override bool ShoulDisplayPromoEvent(PromoEvent _event) {
			var lastSeen = GetLastSeenDate(_event.EventID);
			// Any stored timestamp at all hides the event permanently; there is no cooldown in
			// this filter.
			return lastSeen == DateTime.MinValue;
		}
	}
}
