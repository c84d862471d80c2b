/*
 * Implements the local notification service interface with methods that only write one Info log
 * line naming the called method and change no state, so nothing is ever shown, scheduled, updated
 * or removed. The id provider property always reads null and ignores assignments, so a caller that
 * reads it must handle null. The EventDispatcher base is inherited, but no event is dispatched
 * here.
 */
using ValleRia.Events;
using ValleRia.Logging;

namespace ValleRia.LocalNotifications
{
    public class NoopNotificationService : EventDispatcher, ILocalNotificationService
    {

        public NoopNotificationService()
        {

        }

        public void RegisterForNotifications()
        {
            // Each message starts with ToString(), which yields the bracketed class name, so every
            // line shows which class wrote it.
            Logger.Info(this + ". This is a dummy class, RegisterForNotifications() will do nothing");
        }

        public void ShowLocalNotification(SLocalNotification _notif)
        {
            Logger.Info(this + ". This is a dummy class, ShowLocalNotification() will do nothing");
        }

        public void ScheduleLocalNotification(SLocalNotification _notif)
        {
            Logger.Info(this + ". This is a dummy class, ScheduleLocalNotification() will do nothing");
        }

        public void UpdateLocalNotification(SLocalNotification _notif)
        {
            Logger.Info(this + ". This is a dummy class, UpdateLocalNotification() will do nothing");
        }

        public void RemoveAllScheduledLocalNotifications()
        {
            Logger.Info(this + ". This is a dummy class, RemoveAllScheduledLocalNotifications() will do nothing");
        }

        public void RemoveScheduledLocalNotifications(string _id)
        {
            Logger.Info(this + ". This is a dummy class, RemoveScheduledLocalNotifications() will do nothing");
        }

        /// <remarks>
        /// Comes from dummy service, will not be called.
        /// </remarks>
        public ILocalNotificationIdProvider LocalNotificationIdProvider
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override string ToString()
        {
            return string.Format("[NoopNotificationService]");
        }
    }
}
