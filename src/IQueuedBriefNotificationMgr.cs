using ValleRia.Events;

/// <summary>
/// A manager that handles queueing brief notifications.
/// </summary>
public interface IQueuedBriefNotificationMgr : IEventReceiver
{
    /// <summary>
    /// Registers the client to receive notifications.
    /// </summary>
    /// <param name="_client">Client.</param>
    void RegisterClient(IQueuedBriefNotificationClient _client);

    /// <summary>
    /// Unregisters the client from receiving notifications.
    /// </summary>
    /// <param name="_client">Client.</param>
    void UnregisterClient(IQueuedBriefNotificationClient _client);

    /// <summary>
    /// Adds a notification to the queue.
    /// </summary>
    /// <param name="_info">Notification info.</param>
    void AddNotification(IQueuedBriefNotificationInfo _info);

    /// <summary>
    /// If we are not currently displaying a notification, grab the first on the
    /// queue and display it.  If one is already being displayed, do nothing.
    /// </summary>
    void CheckDisplayNextNotification();

    /// <summary>
    /// Clears all notifications, including the one currently being displayed.
    /// </summary>
    void ClearAllNotifications();
}
