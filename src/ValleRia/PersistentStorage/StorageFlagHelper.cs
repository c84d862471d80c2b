/*
 * Record-and-check facade over a storage, built on StoragePredicateHelper. Flags are written as
 * the int 1, and checks combine existence with a value comparison. The read-only interface members
 * pass straight through to the storage.
 */
using System.Collections.Generic;
using ValleRia.PersistentStorage;

namespace ValleRia.PersistentStorage
{
    public class StorageFlagHelper : IReadOnlyPersistentStorage
    {
        private IStoragePredicateHelper m_helper;

        public StorageFlagHelper(IPersistentStorage _storage)
        {
            m_helper = new StoragePredicateHelper(_storage);
        }

        public void RecordFlag(string _key)
        {
            // A flag is stored as the int value 1, which is the value CheckFlag looks for.
            m_helper.UpdateFlag(_key);
        }

        public void RecordInt(string _key, int _val)
        {
            m_helper.Update(_key, _val);
        }

        public void RecordString(string _key, string _val)
        {
            m_helper.Update(_key, _val);
        }

        public bool CheckExists(string _key)
        {
            return m_helper.CheckEntry(_key, StoragePredicateFactory.ExistPredicate());
        }

        public bool CheckFlag(string _key)
        {
            // True only when the key exists and Get<int> yields 1; a missing key gives false
            // rather than comparing a default.
            return m_helper.CheckEntry(_key, StoragePredicateFactory.TrueFlagPredicate());
        }

        public bool CheckInt(string _key, int _val)
        {
            // Example: after RecordInt("k", 3), CheckInt("k", 3) is true and CheckInt("k", 4) is
            // false.
            return m_helper.CheckEntry(_key, StoragePredicateFactory.EqualPredicate(_val));
        }

        public T Get<T>(string _key)
        {
            return m_helper.Get<T>(_key);
        }

        public T Get<T>(string _key, T _default)
        {
            return m_helper.Get<T>(_key, _default);
        }

        public bool Exists(string _key)
        {
            return m_helper.Exists(_key);
        }

        public IEnumerable<string> AllKeys
        {
            get
            {
                return m_helper.AllKeys;
            }
        }
    }
}
