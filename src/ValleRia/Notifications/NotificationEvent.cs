using System;
using ValleRia.Events;

namespace ValleRia.Notifications {
	/// <summary>
	/// Object responsible for holding the actual metadata plus info about whether it was shown.
	/// </summary>
	public class NotificationEvent {

		/// <summary>
		/// The original received event, kept intact so its metadata and context stay reachable.
		/// </summary>
		public readonly NotificationReceivedEvent ReceivedEvent;

		/// <summary>
		/// Decided at receipt, based on whether a notification arrived inside the timeout window
		/// after the app came to the foreground.
		/// </summary>
		public readonly bool DidOpenApp;

		public NotificationEvent(NotificationReceivedEvent _event, bool _didOpenApp) {
			ReceivedEvent = _event;
			DidOpenApp = _didOpenApp;
		}

		public override string ToString() {
			return string.Format("[NotificationEvent Event={0} DidOpenApp={1}]", ReceivedEvent, DidOpenApp);
		}
	}
}
