namespace ValleRia.LocalNotifications {
/// <summary>
/// Provides abstract API for the message ID for the specific platform local notifications API.
/// The reson for this API is that every platform has its own message ID which could be an integer,
/// a string or whatever without any persistent standard in this regard.
/// </summary>

public interface ILocalNotificationIdProvider {

	/// <summary>
	/// Translates a notification ID to an integer ID.
	/// </summary>
	/// <param name="_notificationID"></param>
	/// <returns></returns>
	int NotificationIDToIntegerID (string _notificationID);

	/// <summary>
	/// Translates an integer ID to a notification ID
	/// </summary>
	/// <param name="_id"></param>
	/// <returns></returns>
	string IntegerIDToNotificationID (int _id);
}


}	// ValleRia.LocalNotifications
