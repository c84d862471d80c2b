/*
 * In-memory cache store keyed by entry key. Storing replaces any earlier entry under that key, and
 * the stored object itself is kept, so flags that lookups set on it persist.
 */
using System.Collections.Generic;


namespace  ValleRia.Cache
{
	public class MemoryCacheStore : ICacheStore
	{
        private IDictionary<string, CacheEntry> m_entries;


        public MemoryCacheStore(string _dirPath)
		{
            m_entries = new Dictionary<string, CacheEntry>();
        }


		//ICacheStore
		public void Store(CacheEntry _entry)
		{
            m_entries[_entry.Key] = _entry;
        }


		//ICacheStore
		public CacheEntry this[string _key]
        {
			get
            {
                CacheEntry entry;

                // A miss returns a fresh placeholder flagged deleted and invalid, which Cache.Get
                // treats as absent.
                if (!m_entries.TryGetValue(_key, out entry))
                    return new CacheEntry(_key, string.Empty) { IsDeleted = true, IsInvalid = true };

                return entry;
            }
		}


		//ICacheStore
		public void Remove(string _key)
		{
            m_entries.Remove(_key);
		}
	}
}
