/*
 * Two-tier lookup. Entries come from a main store, or from a defaults store that this class never
 * writes to when the main entry is missing or has expired. Expiration policies decide whether an
 * entry is valid and whether a stale main entry is deleted.
 */
using System.Collections.Generic;

namespace  ValleRia.Cache
{
	public class Cache
	{
		private ICacheStore m_store;
		private ICacheStore m_defaultsStore;

		public Cache(ICacheStore _store, ICacheStore _defaults)
		{
			m_store = _store;
			m_defaultsStore = _defaults;
		}


		public CacheEntry Get(string _key, IExpirationPolicy _exp, IExpirationPolicy _defExp)
		{
			CacheEntry cacheEntry = m_store[_key];

			//check if valid entry
			if (cacheEntry.IsDeleted == false)
			{
				if (_exp.IsValid(cacheEntry) == true)
				{
					return cacheEntry;
				}

				//delete, then look at defaults store
				cacheEntry.IsInvalid = true;
				if (_exp.ShouldDelete(cacheEntry) == true)
				{
					m_store.Remove(_key);
					cacheEntry.IsDeleted = true;
				}
			}

			// Reached when the main entry is missing, deleted or invalid. A present default is
			// returned even when its own policy rejects it, flagged IsInvalid. Only when the
			// defaults also miss is the main entry returned, possibly flagged invalid or deleted.
			CacheEntry defCacheEntry = m_defaultsStore[_key];
			if (defCacheEntry.IsDeleted == false)
			{
				defCacheEntry.IsDefault = true;
				if (_defExp.IsValid(defCacheEntry) == true)
				{
					return defCacheEntry;
				}
				defCacheEntry.IsInvalid = true;
				return defCacheEntry;
			}
			return cacheEntry;
		}


		public void Store(string _key, string _serializedObject)
		{
			m_store.Store(new CacheEntry(_key, _serializedObject));
		}


		public void Remove(string _key)
		{
			m_store.Remove(_key);
		}
	}
}
