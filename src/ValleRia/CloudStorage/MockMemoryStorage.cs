/*
 * Implements ICloudStorage entirely in memory by forwarding every read and write to a
 * MockPersistentStorage, so nothing outlives the instance. CloudToken returns a fixed identifier
 * chosen at construction: the caller's ID, or else a new GUID, which differs between instances.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ValleRia.CloudStorage
{
    public class MockMemoryStorage : EventDispatcher, ICloudStorage
    {
        private MockPersistentStorage m_mockStorage;
        private string m_fakeUniqueID;

        //allow the developer to set their own UniqueDeviceID, if needed
        public MockMemoryStorage(string _uniqueID = null)
        {
            m_mockStorage = new MockPersistentStorage();
            m_fakeUniqueID = _uniqueID;
            // For example, calling new MockMemoryStorage() twice yields two different CloudToken
            // values, while passing "device-1" to both makes the tokens equal.
            if (m_fakeUniqueID == null)
            {
                m_fakeUniqueID = Guid.NewGuid().ToString();
            }
        }

        #region IPersistentStorage

        public T Get<T>(string _key)
        {
            // Existence is checked first, so a missing key surfaces as KeyNotFoundException
            // whatever the backing store would do for it.
            if (Exists(_key))
            {
                return m_mockStorage.Get<T>(_key);
            }
            else
            {
                throw new KeyNotFoundException();
            }
        }

        public T Get<T>(string _key, T _default)
        {
            if (Exists(_key))
            {
                return m_mockStorage.Get<T>(_key);
            }
            else
            {
                // A missing key returns the caller's default instead of throwing.
                return _default;
            }
        }

        public bool Exists(string _key)
        {
            return m_mockStorage.Exists(_key);
        }

        public void Set(string _key, string _val)
        {
            m_mockStorage.Set(_key, _val);
        }

        public void Set(string _key, int _val)
        {
            m_mockStorage.Set(_key, _val);
        }

        public void Set(string _key, float _val)
        {
            m_mockStorage.Set(_key, _val);
        }

        public void Set(string _key, uint _val)
        {
            m_mockStorage.Set(_key, _val);
        }

        public void Set(string _key, long _val)
        {
            m_mockStorage.Set(_key, _val);
        }

        public void Remove(string _key)
        {
            m_mockStorage.Remove(_key);
        }

        public void Clear()
        {
            m_mockStorage.Clear();
        }

        #endregion

        #region ICloudStorage mth

        public string CloudToken { get { return m_fakeUniqueID; } }

        #endregion
    } // class MockMemoryStorage
} // namespace ValleRia.CloudStorage
