namespace ValleRia.Events {

/// <summary>
/// What a brief notification shows; the notification queue hands it to the client that shows it.
/// </summary>
public interface IQueuedBriefNotificationInfo {
}

}	// ValleRia.Events
