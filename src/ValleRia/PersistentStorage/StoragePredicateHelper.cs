/*
 * Thin layer that binds one storage to predicate checks. CheckEntry applies a caller's predicate
 * to the key and this storage, the Update overloads write typed values, and the read members pass
 * through. UpdateFlag is the int write of 1 that TrueFlagPredicate tests for.
 */
using System;
using System.Collections.Generic;
using ValleRia.PersistentStorage;

namespace ValleRia.PersistentStorage
{
    public class StoragePredicateHelper : IStoragePredicateHelper
    {
        private IPersistentStorage m_storage;

        public StoragePredicateHelper(IPersistentStorage _storage)
        {
            m_storage = _storage;
        }

        public bool CheckEntry(string _key, Func<string, IPersistentStorage, bool> _predicate)
        {
            // The predicate receives the storage itself, so it decides how to read and compare;
            // the helper adds no existence check of its own.
            return _predicate(_key, m_storage);
        }

        public void Update(string _key, int _val)
        {
            m_storage.Set(_key, _val);
        }

        public void Update(string _key, float _val)
        {
            m_storage.Set(_key, _val);
        }

        public void Update(string _key, uint _val)
        {
            m_storage.Set(_key, _val);
        }

        public void Update(string _key, long _val)
        {
            m_storage.Set(_key, _val);
        }

        public void Update(string _key, string _val)
        {
            m_storage.Set(_key, _val);
        }

        public void UpdateFlag(string _key)
        {
            // The literal 1 selects the int overload.
            Update(_key, 1);
        }

        public T Get<T>(string _key)
        {
            return m_storage.Get<T>(_key);
        }

        public T Get<T>(string _key, T _default)
        {
            return m_storage.Get<T>(_key, _default);
        }

        public bool Exists(string _key)
        {
            return m_storage.Exists(_key);
        }

        public IEnumerable<string> AllKeys
        {
            get
            {
                return m_storage.AllKeys;
            }
        }
    }
}
