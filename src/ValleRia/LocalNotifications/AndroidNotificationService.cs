/*
 * Schedules, cancels and receives Android local notifications through the Prime31 plugin, mapping
 * the service's string notification ids to the int ids the plugin returns. Each scheduled
 * notification is recorded both in an in-memory map and in the NotificationIdsStorage. Deleting
 * checks the map first and falls back to the storage when the map lacks the id. Metadata goes to
 * the plugin as one delimited string and comes back on receipt, where it is parsed and only its
 * context entry is dispatched again as a NotificationReceivedEvent. When notify reports that the
 * app entered the foreground, the service asks the plugin to check for notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Collections;
using ValleRia.Utils.String;
using ValleRia.Application.AppStateChange;
using ValleRia.Application.AppStateChange.Events;
using ValleRia.Notifications;

namespace ValleRia.LocalNotifications
{
    public class AndroidNotificationService : EventDispatcher, ILocalNotificationService, IEventReceiver
    {
        #region attributes

        /// <summary>
        /// Separators for the metadata string: entries are joined with the bar and each key is
        /// joined to its value with the colon, so {context: daily, x: 1} becomes
        /// "context:daily|x:1".
        /// </summary>
        private const string DELIMITER_ENTRY = "|";
        private const string DELIMITER_PAIR  = ":";

        private ILocalNotificationIdProvider m_idProvider;
        /// <summary>
        /// Keyed by the service's string id; each value holds the plugin's int id and the scheduled
        /// notification.
        /// </summary>
        IDictionary<string, AndroidLocalNotification> m_notifs = new Dictionary<string, AndroidLocalNotification>();
        const string NOTIFICATION_ID = "id";

        private NotificationIdsStorage m_idsStorage;

        #endregion

        #region constructor

        public AndroidNotificationService(NotificationIdsStorage _idsStorage, AbstractAppStateChangeHelper _changeHelper)
        {
            m_idsStorage = _idsStorage;
            // Subscribes NotificationReceived to the plugin's received event, then registers this
            // receiver with the app-state helper.
            Prime31.EtceteraAndroidManager.notificationReceivedEvent += NotificationReceived;
            _changeHelper.AddListener(this);
        }
        #endregion

        #region ILocalNotificationService

        public ILocalNotificationIdProvider LocalNotificationIdProvider
        {
            get { return m_idProvider; }
            set { m_idProvider = value; }
        }

        public void RegisterForNotifications()
        {
        }

        public void ShowLocalNotification(SLocalNotification _notif)
        {
            // Shown by scheduling it one second ahead, reusing the normal scheduling path.
            ScheduleNotification(_notif, TimeSpan.FromSeconds(1));
        }

        public void ScheduleLocalNotification(SLocalNotification _notification)
        {
            // The delay is the time left until ActivationTime, measured against local
            // DateTime.Now; an activation time already passed gives a negative delay.
            ScheduleNotification(_notification, _notification.ActivationTime - (DateTime.Now));
            Logger.Info(LocalNotificationUtils.DumpNotificationSchedule(_notification));
        }

        public void UpdateLocalNotification(SLocalNotification _notif)
        {
            // Cancels any earlier schedule under the same id first, since only overwriting the map
            // entry would leave the old plugin notification pending.
            DeleteNotification(_notif.Id);
            ScheduleLocalNotification(_notif);
        }

        public void DeleteNotification(string _id)
        {
            // Looks in this instance's map first, then in the storage, which can hold ids the map
            // has not seen; an id found in neither is ignored.
            if (m_notifs.ContainsKey(_id))
            {
                int androidId = m_notifs[_id].Id;
                Prime31.EtceteraAndroid.cancelNotification(androidId);
                m_notifs.Remove(_id);
                m_idsStorage.Remove(_id);
                Logger.Info("DeleteNotification: " + _id + " --> " + androidId + " notifications now=" + m_notifs.Count);
            }
            else if (m_idsStorage.ActiveNotificationIds.ContainsKey(_id))
            {
                int androidId = m_idsStorage.ActiveNotificationIds[_id];
                Prime31.EtceteraAndroid.cancelNotification(androidId);
                m_idsStorage.Remove(_id);
                Logger.Info("DeleteNotification: " + _id + " --> " + androidId + " m_notifs now=" + m_notifs.Count);
            }
        }

        /// <summary>
        /// Removes all the scheduled notifications.
        /// </summary>
        public void RemoveAllScheduledLocalNotifications()
        {
            Prime31.EtceteraAndroid.cancelAllNotifications();
            // Both the map and the storage are emptied so neither keeps ids of cancelled
            // notifications.
            m_notifs.Clear();
            m_idsStorage.ClearAll();
        }

        /// <summary>
        /// Removes notifications of a given id.
        /// </summary>
        /// <param name="_id">the id of the notifications to remove</param>
        public void RemoveScheduledLocalNotifications(string _id)
        {
            // Ids are collected first because DeleteNotification removes entries from m_notifs,
            // which would break its enumeration inside the foreach.
            IList<string> removeList = new List<string>();
            foreach (KeyValuePair<string, AndroidLocalNotification> notifPair in m_notifs)
            {
                if (notifPair.Value.Notification.Id == _id)
                {
                    removeList.Add(notifPair.Key);
                }
            }

            foreach (KeyValuePair<string, int> notifPair in m_idsStorage.ActiveNotificationIds)
            {
                // Adds the id from storage only if the map pass has not already listed it, so each
                // id is deleted once.
                if (notifPair.Key == _id && !removeList.Contains(_id))
                {
                    removeList.Add(_id);
                }
            }

            foreach (string notifId in removeList)
            {
                DeleteNotification(notifId);
            }
        }

        #endregion

        #region private methods

        private void ScheduleNotification(SLocalNotification _notification, TimeSpan _delay)
        {
            // Truncated to whole seconds, so a delay of 90.7 seconds becomes 90.
            long delaySeconds = (long)_delay.TotalSeconds;
            string extra = GetExtraData(_notification);
            Prime31.AndroidNotificationConfiguration config = new Prime31.AndroidNotificationConfiguration(delaySeconds, _notification.Title, _notification.Content, _notification.Content);
            config.extraData = extra;
            // Each icon is set only when a name is given; otherwise the configuration keeps its
            // own value.
            if (!String.IsNullOrEmpty(_notification.ImageFile))
            {
                config.smallIcon = _notification.ImageFile;
            }
            if (!String.IsNullOrEmpty(_notification.ImageFile2))
            {
                config.largeIcon = _notification.ImageFile2;
            }
            int androidId = Prime31.EtceteraAndroid.scheduleNotification(config);
            // Records the plugin's returned id under the string id in both the map and the
            // storage, replacing any earlier map entry for that id.
            m_notifs[_notification.Id] = new AndroidLocalNotification(androidId, _notification);
            m_idsStorage.Add(_notification.Id, androidId);
        }

        private void OnAppStateChange(AppStateUpdate _event)
        {
            // Only the foreground transition triggers the plugin check; other statuses are
            // ignored.
            if (_event.Status == AppStateChangeStatus.DidEnterForeground)
            {
                Logger.Info(this + " OnAppStateChange." + _event.Status + ". Will now checkForNotifications()");
                Prime31.EtceteraAndroid.checkForNotifications();
            }
        }

        private string GetExtraData(SLocalNotification _notification)
        {
            if (_notification.MetaData == null)
            {
                return string.Empty;
            }
            // Entries appear in the order the metadata enumerates them.
            return string.Join(DELIMITER_ENTRY, _notification.MetaData.ToList().ConvertAll(item => item.Key + DELIMITER_PAIR + item.Value).ToArray());
        }

        private IDictionary<string, string> ParseExtraData(string _serialized)
        {
            // Null or whitespace-only input gives an empty dictionary without splitting.
            if (_serialized == null)
            {
                return new Dictionary<string, string>();
            }
            _serialized = _serialized.Trim();
            if (_serialized == string.Empty)
            {
                return new Dictionary<string, string>();
            }
            return StringUtils.Split(_serialized, DELIMITER_ENTRY, DELIMITER_PAIR, StringSplitOptions.RemoveEmptyEntries).ToList().
                               ConvertAll(item => {
                                   List<string> split = item.ToList();
                                   // Each entry's first part becomes the key and its second part
                                   // the value; ToDictionary throws if a key repeats.
                                   return new ValleRia.Utils.Pair<string,string>(split[0], split[1]);
                               }).
                               ToDictionary(item => item.First, item => item.Second);
        }

        private void NotificationReceived(string _serializedExtraData)
        {
            IDictionary<string, string> extraData = ParseExtraData(_serializedExtraData);
            string whereFrom;
            // Only the context entry is forwarded to listeners, defaulting to "unknown" when
            // absent; the other metadata appears only in the log.
            if (!extraData.TryGetValue("context", out whereFrom))
            {
                whereFrom = "unknown";
            }
            Logger.Info("NotificationReceived _serializedExtraData='" + _serializedExtraData + "', extraData=" + extraData.Dump());
            DispatchEvent(new NotificationReceivedEvent(new Dictionary<string, string>{{"context", whereFrom}}));
        }

        #endregion

        #region IEventReceiver

        public void notify(Event _event)
        {
            // Events are routed by their type string, and only AppStateChange is handled.
            if (_event.type == "AppStateChange")
            {
                OnAppStateChange(_event as AppStateUpdate);
            }
        }
        #endregion
    }
}
