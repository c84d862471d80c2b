/*
 * A read-only ICacheStore that answers three known request keys (game state, resource list and
 * user metrics) with text produced by a subclass's abstract getters. Store and Remove throw
 * NotImplementedException, so this store can only be read.
 */
using System;
using ValleRia.Cache;

namespace ZENLALIA
{
	public abstract class ZENLALIAAbstractDefaultsCacheStore : ICacheStore
	{
		const string	StateKey	= "get_game_state";
		const string	ResourcesKey= "get_resource_list";
		const string	MetricsKey	= "get_user_metrics";
		
		/// <summary>
		/// One shared sentinel entry returned for every miss, flagged as deleted and invalid.
		/// </summary>
		private CacheEntry m_deleted;
		
		public ZENLALIAAbstractDefaultsCacheStore()
		{
			m_deleted = new CacheEntry(string.Empty, string.Empty);
			m_deleted.IsDeleted = true;
			m_deleted.IsInvalid = true;
		}

		//-------------------------------------------------------------
		// IInterface implementation
		//-------------------------------------------------------------
		public void Store(CacheEntry _entry)
		{
			throw new NotImplementedException("Defaults cache store does not implement Store");
		}

		public void Remove(string _key)
		{
			throw new NotImplementedException("Defaults cache store does not implement Remove");
		}

		public CacheEntry this[string _key]
		{
			get 
			{
				// An unknown key, or a getter returning an empty string, yields the sentinel;
				// otherwise a new entry wraps the returned text under the requested key.
				string dataAsString = GetSerializedServerResponse(_key);
				if ( dataAsString == string.Empty ) 
				{
					return m_deleted;
				}

				return new CacheEntry(_key, dataAsString);
			}
		}

		private string GetSerializedServerResponse(string _key)
		{
			switch(_key) 
			{
				case StateKey:
					return this.GetStateAndEnvironment();
				case ResourcesKey:
					return this.GetResources();
				case MetricsKey:
					return this.GetGameMetrics();
			}
			return string.Empty;
		}

		protected abstract string GetResources();
		protected abstract string GetStateAndEnvironment();
		protected abstract string GetGameMetrics();
	}
}
