/*
 * Defines the shown and removed events a queued notification raises, each carrying the
 * notification object. The EVENT_ID constants are the type strings the queue manager switches on.
 */
using ValleRia.Events;

public abstract class QueuedNotificationEvent : Event
{
    /// <summary>
    /// Lets handlers reach the sender, for example to unsubscribe from it and destroy it.
    /// </summary>
    private IQueuedNotification m_notificationObj;

    public QueuedNotificationEvent(IQueuedNotification _notificationObj, string _eventID)
        : base(_eventID)
    {
        m_notificationObj = _notificationObj;
    }

    public IQueuedNotification Notification
    {
        get
        {
            return m_notificationObj;
        }
    }
}

public class QueuedNotificationShown : QueuedNotificationEvent
{
    public const string EVENT_ID = "QueuedNotificationShown";

    public QueuedNotificationShown(IQueuedNotification _notification)
        : base(_notification, EVENT_ID)
    {
    }
}

public class QueuedNotificationRemoved : QueuedNotificationEvent
{
    public const string EVENT_ID = "QueuedNotificationRemoved";

    public QueuedNotificationRemoved(IQueuedNotification _notification)
        : base(_notification, EVENT_ID)
    {
    }
}
