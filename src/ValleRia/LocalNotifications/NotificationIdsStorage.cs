/*
 * Keeps a map from game-side notification ids to integer notification ids and mirrors it into
 * persistent storage as one delimited string. The constructor loads any saved map, and Add, Remove
 * and ClearAll each rewrite the whole string after changing the map.
 */
using ValleRia.PersistentStorage;
using System;
using System.Collections.Generic;
using System.Text;

namespace ValleRia.LocalNotifications
{
    public class NotificationIdsStorage
    {
        private IPersistentStorage m_storage;
        /// <summary>
        /// ActiveNotificationIds returns this same instance, so direct edits to it are saved only
        /// by the next Add, Remove or ClearAll.
        /// </summary>
        private Dictionary<string, int> m_notifIds = new Dictionary<string, int>();

        private const string m_persistKey = "local_notification_ids";
        private const char m_separator = ',';

        public NotificationIdsStorage(IPersistentStorage _storage)
        {
            m_storage = _storage;

            Load();
        }

        public void Add(string _gameNotifId, int _notificationId)
        {
            // The indexer replaces the value when the id is already present.
            m_notifIds[_gameNotifId] = _notificationId;

            // Save
            Persist();
        }

        public void Remove(string _gameNotifId)
        {
            if (m_notifIds.ContainsKey(_gameNotifId))
            {
                m_notifIds.Remove(_gameNotifId);

                // Save
                Persist();
            }
        }

        public void ClearAll()
        {
            m_notifIds.Clear();

            Persist();
        }

        public Dictionary<string, int> ActiveNotificationIds
        {
            get
            {
                return m_notifIds;
            }
        }

        private void Persist()
        {
            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, int> kvp in m_notifIds)
            {
                // Each pair is written as key, separator, value, separator, so {a:1, b:2} is
                // stored as "a,1,b,2,".
                sb.Append(string.Format("{0}{1}{2}{1}", kvp.Key, m_separator, kvp.Value));
            }

            m_storage.Set(m_persistKey, sb.ToString());
        }

        private void Load()
        {
            if (m_storage.Exists(m_persistKey))
            {
                m_notifIds.Clear();

                string content = m_storage.Get<string>(m_persistKey);

                string[] tokens = content.Split(m_separator);
                int currValue = -1;
                // Tokens are read in key/value pairs. The trailing separator leaves an empty last
                // token, which the Length - 1 bound skips: "a,1,b,2," splits into five tokens, and
                // the loop runs for i = 0 and 2. A pair whose value does not parse as an int is
                // dropped.
                for (int i = 0; i < tokens.Length - 1; i += 2)
                {
                    if (int.TryParse(tokens[i + 1], out currValue))
                    {
                        m_notifIds.Add(tokens[i], currValue);
                    }
                }
            }
        }
    }
}
