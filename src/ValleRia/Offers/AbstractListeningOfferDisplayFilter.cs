/*
 * A base for offer display filters that subscribe to a dispatcher when they are built. On each
 * "OfferShownAutomatically" event they pass the shown offer to a subclass hook, so a subclass can
 * record what was shown and base later display decisions on that record.
 */
using ValleRia.Events;
using Logger = ValleRia.Logging.Logger;

namespace ValleRia.Offers {
	public abstract class AbstractListeningOfferDisplayFilter : IOfferDisplayFilter, IEventReceiver {

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		private IEventDispatcher m_dispatcher;
		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------

		public AbstractListeningOfferDisplayFilter(IEventDispatcher _dispatcher) {
			m_dispatcher = _dispatcher;

			// Registering in the constructor means events reach the filter from the moment it is
			// created.
			m_dispatcher.AddListener(this);
		}

		/// <summary>
		/// Subclasses decide visibility here, typically from what HandleOfferShown has recorded.
		/// </summary>
		public abstract bool ShoulDisplayOffer(Offer _offer);

		protected abstract void HandleOfferShown(Offer _offer);

		//-----------------------------------------------------------------------------
		// IEventReceiver IMPLEMENTATION
		//-----------------------------------------------------------------------------
		
		/// <Summary>
		/// Called when event is fired
		/// </Summary>
		public void notify(Event _event) {
			// Events of any other type are ignored.
			if(_event.type == "OfferShownAutomatically") {
				OfferShownAutomatically typedEvent = _event as OfferShownAutomatically;
				HandleOfferShown(typedEvent.ShownOffer);
			}
		}
	}
}
