using ValleRia.Events;

namespace ValleRia.Notifications {

	/// <summary>
	/// Sent when a notification was clicked and it launched the main game application.
	/// </summary>
	public class NotificationLaunchedAppEvent : Event {
		public const string EVENT_ID = "NotificationLaunchedApp";

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		private NotificationReceivedEvent m_event;

		
		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------

		
		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Notifications.NotificationLaunchedAppEvent"/> class.
		/// </summary>
		public NotificationLaunchedAppEvent (NotificationReceivedEvent _event) :base (EVENT_ID){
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
			// This delegates to the received event's metadata lookup, so it throws the same way if
			// the received event is null or has no "context" key.
			get { return ReceivedEvent.Context; }
		}
		
		public override string ToString() {
			return string.Format("[NotificationLaunchedAppEvent: ReceivedEvent={0}]", ReceivedEvent);
		}
	}
}
