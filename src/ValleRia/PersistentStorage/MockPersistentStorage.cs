/*
 * In-memory persistent storage backed by a dictionary of boxed values. Every Set overload stores
 * its value under the key and overwrites any earlier one. Get casts the stored object back to the
 * requested type.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.PersistentStorage
{
    public class MockPersistentStorage : IPersistentStorage
    {
        private Dictionary<string, object> m_values;
        public MockPersistentStorage()
        {
            m_values = new Dictionary<string, object>();
        }

        public T Get<T>(string _key)
        {
            object obj;
            // A missing key leaves obj null, so this returns null for reference types and throws
            // when T is a value type.
            m_values.TryGetValue(_key, out obj);
            return (T)obj;
        }
        public T Get<T>(string _key, T _default)
        {
            object obj;
            if (!m_values.TryGetValue(_key, out obj)) return _default;

            // Unboxing needs the exact stored type: an int stored with Set and read as long throws
            // InvalidCastException.
            return (T)obj;
        }

        public bool Exists(string _key)
        {
            return m_values.ContainsKey(_key);
        }
        /// <summary>
        /// Returns a copy of the keys, so callers can change the storage while iterating it.
        /// </summary>
        public IEnumerable<string> AllKeys { get { return m_values.Keys.ToList(); } }

        public void Set(string _key, string _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, int _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, float _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, uint _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, long _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, byte[] _val)
        {
            m_values[_key] = _val;
        }
        public void Set(string _key, System.DateTime _val)
        {
            m_values[_key] = _val;
        }
        public void Remove(string _key)
        {
            m_values.Remove(_key);
        }
        public void Clear()
        {
            m_values.Clear();
        }
    }
}
