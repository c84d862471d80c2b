/*
 * Event that announces a cloud data change and carries the reason and the affected keys, so
 * listeners can check whether a key they use was touched.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.CloudStorage.Events
{
    /// <summary>
    /// Event triggered when data are correctly retrieved from the cloud storage
    /// </summary>
    public class DataUpdated : Event
    {
        public const string EVENT_ID = "CloudDataUpdated";

        private DataChangeReason m_reason;
        private IList<string> m_keys;

        public DataUpdated(DataChangeReason _reason, IList<string> _keys) : base(EVENT_ID)
        {
            m_reason = _reason;
            // The list is stored by reference, so later changes by the caller show up in Keys and
            // in ContainsKey.
            m_keys = _keys;
        }

        public DataChangeReason Reason
        {
            get { return m_reason; }
        }

        public IList<string> Keys
        {
            get { return m_keys; }
        }

        public bool ContainsKey(string _key)
        {
            // Linear search that uses the list's own equality, and it throws if the event was
            // built with a null list.
            return m_keys.Contains(_key);
        }

        public override string ToString()
        {
            return string.Format("[DataUpdated: Reason={0}, Keys={1}]", Reason, Keys.Dump(null));
        }

    } // class DataUpdated

} // namespace ValleRia.CloudStorage.Events
