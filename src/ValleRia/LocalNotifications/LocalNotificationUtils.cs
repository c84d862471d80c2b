/*
 * Builds a one-line debug description of a scheduled local notification: how far its activation
 * time lies from now, both as a day/hour/minute/second breakdown and as total seconds, the local
 * time it will fire, the current local time and the notification's JSON.
 */
using ValleRia.Logging;
using ValleRia.Notifications;
using ValleRia.Tick;
using ValleRia.Utils;
using System;
using Logger = ValleRia.Logging.Logger;

namespace ValleRia.LocalNotifications {
	/// <summary>
	/// Utils functions for working with local notifications.
	/// </summary>
	public static class LocalNotificationUtils {

		/// <summary>
		/// Dumps data from notification for debugging. 
		/// </summary>
		/// <returns>The notification schedule.</returns>
		/// <param name="_notification">Notification.</param>
		public static string DumpNotificationSchedule(SLocalNotification _notification) {
			// When the activation time has already passed, the span is negative, so every printed
			// component comes out negative too.
			TimeSpan timeToExecute = _notification.ActivationTime - DateTime.Now;
			return string.Format("Scheduling Local notification: <b>{0}</b> to run in {1} ({2}sec), or {3} local time. Current time is: {4} local time. Full notification data: {5} ",
			                     _notification.Id,
			                     string.Format("{0}d {1}h {2}m {3}s", timeToExecute.Days, timeToExecute.Hours, timeToExecute.Minutes, timeToExecute.Seconds),
			                     timeToExecute.TotalSeconds,
			                     DateTime.Now + timeToExecute,
			                     DateTime.Now,
			                     _notification.ToJSON()
			                    );
			
		}
	}
}
