using ValleRia.Events;

namespace ValleRia.PromoCampaigns {

	/// <summary>
	/// Event dispatched when a promo event is displayed automatically, by the game.
	/// </summary>
	public class PromoEventShownAutomatically : Event {
		
		/// <summary>
		/// ID of the event.
		/// </summary>
		public const string EVENT_ID = "PromoEventShownAutomatically";
		
		private PromoEvent m_event;
		
		/// <summary>
		/// Constructor from shown event.
		/// </summary>
		/// <param name="_event">The event that was shown.</param>
		public PromoEventShownAutomatically(PromoEvent _event) : base(EVENT_ID) {
			// The event is held by reference for the listeners that receive this notification.
			m_event = _event;
		}
		
		/// <summary>
		/// Shown event getter.
		/// </summary>
		/// <value>The shown event.</value>
		public PromoEvent ShownEvent {
			get { return m_event; }
		}
		
		/// <returns>A string representation of this <see cref="PromoEventShownAutomatically"/> object.</returns>
		public override string ToString() {
			return string.Format("[PromoEventShownAutomatically: PromoEvent={0}]", ShownEvent);
		}
	}
}
