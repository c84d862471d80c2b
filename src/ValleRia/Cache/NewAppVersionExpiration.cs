/*
 * Expiration policy that invalidates and deletes entries while the provider's current app version
 * is greater than its last recorded version. Versions are compared as System.Version values, so
 * "1.10" counts as newer than "1.9". A missing current or last version counts as no change.
 */
using System;
using UnityEngine;
using ValleRia.Application;


namespace ValleRia.Cache
{
	public class NewAppVersionExpiration : IExpirationPolicy
	{
		private IHistoricalVersionProvider m_versionProvider = null;
		

		public NewAppVersionExpiration(IHistoricalVersionProvider _versionProvider)
		{
			m_versionProvider = _versionProvider;
		}


		private bool JustChangedVersion
		{
			get
			{
				if (String.IsNullOrEmpty(m_versionProvider.Version) || String.IsNullOrEmpty(m_versionProvider.LastVersion))
				{
					return false;
				}

				var version_cur = new System.Version(m_versionProvider.Version);
				var version_prev = new System.Version(m_versionProvider.LastVersion);
				return version_cur > version_prev;
			}
		}
			

		//IExpirationPolicy
		public bool IsValid(CacheEntry _entry)
		{
			return !JustChangedVersion;
		}


		//IExpirationPolicy
		public bool ShouldDelete(CacheEntry _entry)
		{
			bool expectingValue = true;	//just because we want MOAR CONSTS!
			return JustChangedVersion == expectingValue;
		}
    }
}
