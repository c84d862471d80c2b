/*
 * Adds per-key predicates on top of StoragePredicateHelper, so a caller can ask CheckEntry(key)
 * without knowing what condition that key must meet. Predicates are registered by key and
 * evaluated against the wrapped storage on each check. The Update methods write straight through
 * to the storage.
 */
using System;
using System.Collections.Generic;
using ValleRia.PersistentStorage;

namespace ValleRia.PersistentStorage
{
    public class ConfigurableStoragePredicateHelper : IConfigurableStoragePredicateHelper
    {
        private StoragePredicateHelper m_helper;
        private IDictionary<string, Func<string, IPersistentStorage, bool>> m_predicatesByKey;

        public ConfigurableStoragePredicateHelper(IPersistentStorage _storage)
        {
            m_helper = new StoragePredicateHelper(_storage);
            m_predicatesByKey = new Dictionary<string, Func<string, IPersistentStorage, bool>>();
        }

        public void RegisterPredicate(string _key, Func<string, IPersistentStorage, bool> _predicate)
        {
            // Registering the same key again replaces its predicate rather than combining the two.
            m_predicatesByKey[_key] = _predicate;
        }

        public bool CheckEntry(string _key, Func<string, IPersistentStorage, bool> _predicate)
        {
            return m_helper.CheckEntry(_key, _predicate);
        }

        /// <summary>
        /// Keys with no registered predicate fall back to the storage's own existence check.
        /// </summary>
        public bool CheckEntry(string _key)
        {
            var predicate = null as Func<string, IPersistentStorage, bool>;
            // Example: with StoragePredicateFactory.TrueFlagPredicate registered for a key,
            // CheckEntry is true only if the stored int is 1. An unregistered key is true as soon
            // as it exists, whatever its value.
            if (!m_predicatesByKey.TryGetValue(_key, out predicate))
            {
                return m_helper.Exists(_key);
            }
            return CheckEntry(_key, predicate);
        }


        public void Update(string _key, int _val)
        {
            m_helper.Update(_key, _val);
        }

        public void Update(string _key, float _val)
        {
            m_helper.Update(_key, _val);
        }

        public void Update(string _key, uint _val)
        {
            m_helper.Update(_key, _val);
        }

        public void Update(string _key, long _val)
        {
            m_helper.Update(_key, _val);
        }

        public void Update(string _key, string _val)
        {
            m_helper.Update(_key, _val);
        }

        public void UpdateFlag(string _key)
        {
            m_helper.UpdateFlag(_key);
        }
    }
}
