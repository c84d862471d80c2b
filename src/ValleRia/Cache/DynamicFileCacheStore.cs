/*
 * Wrapper that makes a file cache store follow a changing directory. Before every store, read or
 * removal it asks the path provider for the current path, and re-points the wrapped store only
 * when that path differs from the last one seen.
 */
using ValleRia.IO;



namespace ValleRia.Cache
{
	public class DynamicFileCacheStore : ICacheStore
	{
		private IPathProvider m_pathProvider;
		private FileCacheStore m_decoratedStore;
		private string m_lastCachePath;


		public DynamicFileCacheStore(FileCacheStore _decoratedStore, IPathProvider _pathProvider)
		{
			m_decoratedStore = _decoratedStore;
			m_pathProvider = _pathProvider;
			// Recorded without calling SetPath, so the wrapped store keeps its own directory until
			// the provider reports a different path.
			m_lastCachePath = m_pathProvider.Path;
		}


		//ICacheStore
		public void Store(CacheEntry _entry)
		{
			CheckUpdateCachePath();

			m_decoratedStore.Store(_entry);
		}


		//ICacheStore
		public CacheEntry this[string _key]
		{
			get
			{
				CheckUpdateCachePath();

				return m_decoratedStore[_key];
			}
		}


		//ICacheStore
		public void Remove(string _key)
		{
			CheckUpdateCachePath();

			m_decoratedStore.Remove(_key);
		}


		private void CheckUpdateCachePath()
		{
			string curPath = m_pathProvider.Path;
			if (curPath != m_lastCachePath)
			{
				m_decoratedStore.SetPath(curPath);
				m_lastCachePath = curPath;
			}
		}
	}
}
