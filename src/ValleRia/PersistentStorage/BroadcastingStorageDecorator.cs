/*
 * Wraps another persistent storage, forwarding every read and write to it, and dispatches a
 * StorageEntryChange event after each change. Every Set overload raises Modified with the key,
 * Remove raises Removed with the key, and Clear raises RemovedAll with no key. Reads, existence
 * checks and key listing go straight through and raise nothing.
 */
using System.Collections.Generic;

namespace ValleRia.PersistentStorage
{
    public class BroadcastingStorageDecorator : ValleRia.Events.EventDispatcher, IBroadcastingPersistentStorage
    {
        /// <summary>
        /// The wrapped storage holds all data; this class keeps no values of its own.
        /// </summary>
        private IPersistentStorage m_internalStorage;

        public BroadcastingStorageDecorator(IPersistentStorage _storage)
        {
            m_internalStorage = _storage;

            ValleRia.Logging.Logger.Info("BroadcastingStorageDecorator.ctor m_internalStorage: " + m_internalStorage);
        }

        public T Get<T>(string _key)
        {
            return m_internalStorage.Get<T>(_key);
        }

        public T Get<T>(string _key, T _default)
        {
            return m_internalStorage.Get<T>(_key, _default);
        }

        public bool Exists(string _key)
        {
            return m_internalStorage.Exists(_key);
        }

        public IEnumerable<string> AllKeys { get { return m_internalStorage.AllKeys; } }

        // Note: Events are dispatched _after_ the change has been applied
        public void Set(string _key, string _val)
        {
            m_internalStorage.Set(_key, _val);
            // Dispatched after the write, so a listener that reads the key sees the new value; if
            // the write throws, no event is raised.
            DispatchChange(_key);
        }
        public void Set(string _key, int _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Set(string _key, float _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Set(string _key, uint _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Set(string _key, long _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Set(string _key, byte[] _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Set(string _key, System.DateTime _val)
        {
            m_internalStorage.Set(_key, _val);
            DispatchChange(_key);
        }
        public void Remove(string _key)
        {
            m_internalStorage.Remove(_key);
            // The removed key is included in this event, so listeners can tell which entry
            // changed.
            DispatchEvent(new StorageEntryChange(StorageEntryChange.ChangeType.Removed, _key));
        }
        public void Clear()
        {
            m_internalStorage.Clear();
            // RemovedAll carries no key, so listeners must treat it as every entry gone.
            DispatchEvent(new StorageEntryChange(StorageEntryChange.ChangeType.RemovedAll));
        }

        /// <summary>
        /// Shared by all Set overloads; the event carries only the key, not the value or its type.
        /// </summary>
        private void DispatchChange(string _key)
        {
            DispatchEvent(new StorageEntryChange(StorageEntryChange.ChangeType.Modified, _key));
        }
    }
}
