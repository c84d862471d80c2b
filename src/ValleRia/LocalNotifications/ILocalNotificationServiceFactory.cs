namespace ValleRia.LocalNotifications {
	
/// <summary>
/// An abstract interface for a local notification service factory.
/// </summary>
public interface ILocalNotificationServiceFactory {
	/// <summary>
	/// Exposes the local notification service.
	/// </summary>
	ILocalNotificationService LocalNotificationService { get; }
}
	
}	// ValleRia.LocalNotifications
