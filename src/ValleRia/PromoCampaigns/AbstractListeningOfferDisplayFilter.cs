using ValleRia.Events;

namespace ValleRia.PromoCampaigns {
	/// <summary>
	/// Abstract implementation for a display filter that listens to events.
	/// <strong>After the filter is no longer needed, it must be unregistered from.</strong>
	/// </summary>
	public abstract class AbstractListeningOfferDisplayFilter : IEventPromoDisplayFilter, IEventReceiver {

		private IEventDispatcher m_dispatcher;
		
		/// <summary>
		/// Returns true if the given offer should be displayed, false otherwise.
		/// </summary>
		/// <param name="_event">The offer to check for display eligibility.</param>
		public abstract bool ShoulDisplayPromoEvent(PromoEvent _event);

		/// <summary>
		/// Handle a shown promo event.
		/// </summary>
		/// <param name="_event">The offer that was just shown.</param>
		protected abstract void HandlePromoShown(PromoEvent _event);
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_dispatcher">The global game event dispatcher.</param>
		public AbstractListeningOfferDisplayFilter(IEventDispatcher _dispatcher) {
			m_dispatcher = _dispatcher;
			// Registers itself in the constructor, so an instance stays referenced by the
			// dispatcher until removed from it.
			m_dispatcher.AddListener(this);
		}

		#region IEventReceiver implementation
		/// <summary>
		/// Receives dispatched events but ignores them all, so HandlePromoShown is not reached from
		/// here.
		/// </summary>
		public void notify(Event _event) {}
		#endregion
	}
}
