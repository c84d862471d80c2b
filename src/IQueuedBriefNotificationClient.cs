using ValleRia.Events;

/// <summary>
/// Represents a queued brief notification client.
/// </summary>
public interface IQueuedBriefNotificationClient : IEventReceiver
{
    /// <summary>
    /// Shows a new notification based on the given info.
    /// </summary>
    /// <returns>The notification that was shown.</returns>
    /// <param name="_info">Info.</param>
    IQueuedNotification ShowNotification(IQueuedBriefNotificationInfo _info);
}
