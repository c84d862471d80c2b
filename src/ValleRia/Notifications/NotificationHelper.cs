using ValleRia.Events;
using ValleRia.LocalNotifications;
using ValleRia.Logging;
using ValleRia.Tick;
using System;
using System.Collections.Generic;
using Logger = ValleRia.Logging.Logger;
using ValleRia.Collections;
using ValleRia.Application.AppStateChange;
using ValleRia.Application.AppStateChange.Events;

namespace ValleRia.Notifications {
	/// <summary>
	/// Simple class that keeps track of all received notification events, whether the app was opened because of them, etc.
	/// </summary>
	public class NotificationHelper : EventDispatcher, IEventReceiver {

		/// <summary>
		/// Kept in arrival order. FirstEvent is index 0 and LastEvent is the final entry.
		/// </summary>
		private IList<NotificationEvent> m_receivedEvents;
		/// <summary>
		/// This value is set but never read in the shown code.
		/// </summary>
		private DateTime m_timeLastOpened;
		/// <summary>
		/// A non-null value marks an open window after foreground entry. A notification arriving
		/// during that window is treated as the one that opened the app.
		/// </summary>
		private TickReceiver m_timeout;

		/// <summary>
		/// The app has 15 seconds after entering the foreground to receive the launching
		/// notification before the open is treated as manual.
		/// </summary>
		private TimeSpan m_timeoutDur = TimeSpan.FromSeconds(15);

		public NotificationHelper(ILocalNotificationService _notificationService, AbstractAppStateChangeHelper _changeHelper) {
			m_receivedEvents = new List<NotificationEvent>();
			m_timeLastOpened = DateTime.MinValue;
			m_timeout = null;
			// Priority int.MaxValue registers this helper at the maximum value, so it can classify
			// the event before the other listeners react.
			_notificationService.AddListener(this, int.MaxValue); // Check if notification opened the app
			_changeHelper.AddListener(this, int.MaxValue); // Check if app was just opened
		}

		/// <summary>
		/// Last received event.
		/// </summary>
		public NotificationEvent LastEvent {
			get {
				if(m_receivedEvents.Count == 0) {
					return null;
				}
				return m_receivedEvents[m_receivedEvents.Count - 1];
			}
		}

		/// <summary>
		/// Very first saved event.
		/// </summary>
		public NotificationEvent FirstEvent {
			get {
				if(m_receivedEvents.Count == 0) {
					return null;
				}
				return m_receivedEvents[0];
			}
		}

		/// <summary>
		/// All received events.
		/// </summary>
		public IList<NotificationEvent> AllEvents {
			get {
				return new List<NotificationEvent>(m_receivedEvents);
			}
		}

		/// <summary>
		/// If we didn't receive a notification during the given time since the app was opened, assume the user
		/// opened the app manually, not from a notification.
		/// </summary>
		/// <param name="_dt">Dt.</param>
		private void OnTimeout(float _dt) {
			// Closing the window means any later notification is recorded as not having opened the
			// app.
			ClearTimeout();
		}

		/// <summary>
		/// A notification was just receive
		/// </summary>
		/// <returns>The notification received.</returns>
		/// <param name="_event">Notification event.</param>
		private void OnNotificationReceived(NotificationReceivedEvent _event) {
			Logger.Info(this + " OnNotificationReceived AppWasJustOpened=" + AppWasJustOpened + " Data= " + _event.Metadata.Dump(), null);
			// This must be captured before ClearTimeout, because clearing makes AppWasJustOpened
			// false.
			bool willOpenApp = AppWasJustOpened;
			m_receivedEvents.Add(new NotificationEvent(_event, willOpenApp));
			// Only one notification per foreground entry can be credited with opening the app.
			ClearTimeout();
			if(willOpenApp) {
				DispatchEvent(new NotificationOpenedAppEvent(_event));
			}
		}

		private void OnStateChange(AppStateUpdate _event) {
			if(_event.Status == AppStateChangeStatus.DidEnterForeground) {
				// App just started
				ClearTimeout();
				m_timeout = TickHelper.SetTimeout(m_timeoutDur, OnTimeout);
			}
		}

		/// <summary>
		/// Clears the timeout.
		/// </summary>
		private void ClearTimeout() {
			// m_timeout may already be null here. This relies on RemoveReceiver accepting that.
			TickHelper.RemoveReceiver(m_timeout);
			m_timeout = null;
		}


		//-----------------------------------------------------------------------------
		// PROPERTIES
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Returns true if the app was just opened and the wait for a notification has not timed out yet.
		/// </summary>
		/// <value><c>true</c> if app was just opened; otherwise, <c>false</c>.</value>
		private bool AppWasJustOpened {
			get {
				return m_timeout != null;
			}
		}

		//-----------------------------------------------------------------------------
		// IEventReceiver IMPLEMENTATION
		//-----------------------------------------------------------------------------
		
		/// <Summary>
		/// Called when event is fired
		/// </Summary>
		public void notify(Event _event) {
			if(_event.type == NotificationReceivedEvent.EVENT_ID) {
				OnNotificationReceived(_event as NotificationReceivedEvent);
				// The original event is re-dispatched after classification, so listeners of this
				// helper see it after any NotificationOpenedAppEvent.
				DispatchEvent(_event);
			} else if (_event.type == "AppStateChange") {
				OnStateChange(_event as AppStateUpdate);
			}
		}
	}
}
