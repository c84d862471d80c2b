/*
 * Collects the stores, policy choosers and cache state through write-only properties, then
 * assembles a Cache and a CacheCoordinator from them. Any part that was not set is passed on as
 * null.
 */
using UnityEngine;

namespace  ValleRia.Cache
{
	public class CacheCoordinatorBuilder : ICacheCoordinatorBuilder
	{
		protected ICacheStore m_store = null;
		protected ICacheStore m_defaultsStore = null;

		protected IExpirationPolicyChooser m_policyChooser = null;
		protected IExpirationPolicyChooser m_defaultsPolicyChooser = null;
		protected ICacheState m_state = null;
		
		
		
		public CacheCoordinatorBuilder()
		{}


		public ICacheStore CacheStore
		{
			set { m_store = value; }
		}


		public ICacheStore DefaultsCacheStore
		{
			set { m_defaultsStore = value; }
		}


		public IExpirationPolicyChooser ExpirationPolicyChooser
		{
			set{ m_policyChooser = value; }
		}


		public IExpirationPolicyChooser DefaultsExpirationPolicyChooser
		{
			set{ m_defaultsPolicyChooser = value; }
		}


		public ICacheState CacheState
		{
			set { m_state = value; }
		}


		/// <summary>
		/// Builds a new Cache and coordinator on each read. Coordinators built from one builder
		/// share its store and chooser objects, so they see the same data.
		/// </summary>
		public CacheCoordinator CacheCoordinator
		{
			get
			{
				var cache = new ValleRia.Cache.Cache(m_store, m_defaultsStore);
				var coor = new CacheCoordinator(m_state, m_policyChooser, m_defaultsPolicyChooser, cache);
				return coor;
			}
		}
	}
}
