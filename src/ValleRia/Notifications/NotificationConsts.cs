using UnityEngine;

namespace ValleRia.Notifications {
/// <summary>
/// Defines string constants related to Notification service. If additional platform
/// styles are required, they should go here as well.
/// </summary>
public static class NotificationConsts {
	/// <summary>
	/// Key under which a notification's context is stored.
	/// </summary>
	public const string kNotificationContext			= "context";
}

}	// ValleRia.Notifications
