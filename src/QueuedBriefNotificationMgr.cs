/*
 * Shows brief notifications one at a time in arrival order. AddNotification queues the info and,
 * when nothing is on screen, dequeues the next item and asks the registered clients in turn to
 * build a notification. The first one returned becomes current and gets this manager as listener.
 * Its removed event clears the current slot, destroys its object and shows the next queued item.
 * Every event received is also forwarded to all clients.
 */
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Tick;
using UnityEngine;
/// <summary>
/// Provides implementation of IQueuedBriefNotificationMgr.
/// </summary>
public class QueuedBriefNotificationMgr : IQueuedBriefNotificationMgr, IEventReceiver
{
    private IList<IQueuedBriefNotificationClient> m_clients;
    private Queue<IQueuedBriefNotificationInfo> m_queue;
    /// <summary>
    /// Non-null exactly while a client-built notification is on screen; this is what keeps display
    /// to one at a time.
    /// </summary>
    private IQueuedNotification m_currentNotification;

    public QueuedBriefNotificationMgr()
    {
        m_clients = new List<IQueuedBriefNotificationClient>();
        m_queue = new Queue<IQueuedBriefNotificationInfo>();
        m_currentNotification = null;
    }
    
    public void RegisterClient(IQueuedBriefNotificationClient _client)
    {
        m_clients.Add(_client);
    }

    public void UnregisterClient(IQueuedBriefNotificationClient _client)
    {
        m_clients.Remove(_client);
    }

    public void AddNotification(IQueuedBriefNotificationInfo _info)
    {
        m_queue.Enqueue(_info);

        CheckDisplayNextNotification();
    }

    public void CheckDisplayNextNotification()
    {
        if (m_queue.Count == 0)
        {
            return;
        }

        if (IsCurrentlyShowingNotification)
        {
            return;
        }

        IQueuedBriefNotificationInfo notificationInfo = m_queue.Dequeue();
        ShowNotification(notificationInfo);
    }

    public void ClearAllNotifications()
    {
        // The notification already on screen is not destroyed here. It still has this manager as
        // listener, so its later removed event is handled as usual.
        m_queue.Clear();
        m_currentNotification = null;
    }

    #region IEventReceiver implementation
    public void notify(ValleRia.Events.Event _event)
    {
        switch (_event.type)
        {
        case QueuedNotificationShown.EVENT_ID:
            {
                HandleNotificationShown(_event as QueuedNotificationShown);
            }   break;
        case QueuedNotificationRemoved.EVENT_ID:
            {
                HandleNotificationRemoved(_event as QueuedNotificationRemoved);
            }   break;
        }

        NotifyClients(_event);
    }
    #endregion


    #region Private Functions
    private void ShowNotification(IQueuedBriefNotificationInfo _notificationInfo)
    {
        IQueuedNotification notificationObj = null;

        // Clients are asked in registration order and the first non-null result wins, so later
        // clients never see that info.
        foreach (IQueuedBriefNotificationClient client in m_clients)
        {
            notificationObj = client.ShowNotification(_notificationInfo);

            if (notificationObj != null)
            {
                notificationObj.AddListener(this);
                break;
            }
        }

        m_currentNotification = notificationObj;

        // If no client produced a notification, the dequeued info is dropped and the queue is
        // checked again through TickHelper.SetTimeout.
        if (m_currentNotification == null)
        {
            TickHelper.SetTimeout(1, _dt => { CheckDisplayNextNotification(); });
        }
    }
        
    private void HandleNotificationShown(QueuedNotificationShown _event)
    {

    }

    private void HandleNotificationRemoved(QueuedNotificationRemoved _event)
    {
        m_currentNotification = null;
        // Stops listening before the object is destroyed, then immediately tries the next queued
        // item.
        _event.Notification.RemoveListener(this);

        GameObject.Destroy(_event.Notification.GameObj);

        CheckDisplayNextNotification();
    }

    private void NotifyClients(ValleRia.Events.Event _event)
    {
        foreach (IQueuedBriefNotificationClient client in m_clients)
        {
            client.notify(_event);
        }
    }

    private bool IsCurrentlyShowingNotification
    {
        get
        {
            return m_currentNotification != null;
        }
    }

    #endregion
}
