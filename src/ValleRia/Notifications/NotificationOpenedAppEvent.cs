using ValleRia.Events;

namespace ValleRia.Notifications {

	/// <summary>
	/// Sent when a notification was clicked and it opened the main game application.
	/// </summary>
	public class NotificationOpenedAppEvent : Event {
		public const string EVENT_ID = "NotificationOpenedApp";

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		private NotificationReceivedEvent m_event;

		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------

		
		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Notifications.NotificationOpenedAppEvent"/> class.
		/// </summary>
		public NotificationOpenedAppEvent (NotificationReceivedEvent _event):base(EVENT_ID) {
			// Dispatched by NotificationHelper only when a notification arrives inside the
			// foreground window.
			m_event = _event;
		}

		public NotificationReceivedEvent ReceivedEvent {
			get { return m_event; }
		}

		/// <summary>
		/// Gets the special string emtadata field "context"
		/// </summary>
		/// <value>The context.</value>
		public string Context {
			// This depends on ReceivedEvent being non-null and its metadata containing "context".
			get { return ReceivedEvent.Context; }
		}
		
		public override string ToString() {
			return string.Format("[NotificationOpenedAppEvent: ReceivedEvent={0}]", ReceivedEvent);
		}
	}
}
