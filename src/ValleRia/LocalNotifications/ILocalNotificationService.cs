using UnityEngine;

using ValleRia.Events;

namespace ValleRia.LocalNotifications {
/// <summary>
/// Provides an abstract API for a service that takes queries and acts on them
/// in regards to push notifications on local (desktop and mobile) platforms.
/// </summary>

public interface ILocalNotificationService : IEventDispatcher {
	
	/// <summary>
	/// Registers for local notifications. Should be called only once every app launch to check for whether they are allowed.
	/// </summary>
	void RegisterForNotifications ();

	/// <summary>
	/// Schedules a new local notification for delivery.
	/// </summary>
	/// <param name="_notif">Notif.</param>
	void ShowLocalNotification (SLocalNotification _notif);
		
	/// <summary>
	/// Schedules a new local notification for delivery.
	/// </summary>
	/// <param name="_notif">Notif.</param>
	void ScheduleLocalNotification (SLocalNotification _notif);
		
	/// <summary>
	/// Updates a notification that was previously scheduled for delivery.
	/// </summary>
	/// <param name="_notif">Notif.</param>
	void UpdateLocalNotification (SLocalNotification _notif);
		
	/// <summary>
	/// Removes all the scheduled local notifications.
	/// </summary>
	void RemoveAllScheduledLocalNotifications ();

	/// <summary>
	/// Removes the scheduled local notifications that have a matching sender ID.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	void RemoveScheduledLocalNotifications (string _id);

	/// <summary>
	/// Gets or sets the notifications ID provider.
	/// </summary>
	/// <value>The local notifications identifier provider.</value>
	ILocalNotificationIdProvider LocalNotificationIdProvider { get; set; }
}


}	// ValleRia.LocalNotifications
