/*
 * Front end to a Cache that supplies expiration policies on each read. The main and defaults
 * policy choosers are consulted with the shared cache state at every Get, so changing that state
 * changes which policies apply to the next lookup. Writes and removals pass straight to the cache.
 */
using ValleRia.Utils;


namespace  ValleRia.Cache
{
    public class CacheCoordinator
	{
		private ICacheState m_state;
        private IExpirationPolicyChooser m_policyChooser;
        private IExpirationPolicyChooser m_defaultsPolicyChooser;
        private Cache m_cache;


        public CacheCoordinator(
			ICacheState _state,
			IExpirationPolicyChooser _chooser,
			IExpirationPolicyChooser _defaultsChooser,
			Cache _cache)
		{
			m_state = _state;
			m_policyChooser = _chooser;
            m_defaultsPolicyChooser = _defaultsChooser;
            m_cache = _cache;
		}


		public CacheEntry this[string _key]
		{
			get { return Get(_key); }
		}


		public CacheEntry Get(string _key)
		{
			return m_cache.Get(_key, m_policyChooser.GetExpirationPolicy(m_state), m_defaultsPolicyChooser.GetExpirationPolicy(m_state));
		}


		public void Store(string _key, string _serializedObj)
		{
			m_cache.Store(_key, _serializedObj);
		}


		public void Remove(string _key)
		{
			m_cache.Remove(_key);
		}
	}
}
