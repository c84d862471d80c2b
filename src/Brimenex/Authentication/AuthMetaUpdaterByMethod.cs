/*
 * Sends metadata updates to a different IAuthMetaUpdater for each auth method name. Updaters are
 * registered by method name, and UpdateMeta picks one using the Method of the info it receives.
 */
using System.Collections.Generic;
using ValleRia.Logging;

namespace Brimenex.Authentication
{
	public class AuthMetaUpdaterByMethod : IAuthMetaUpdater
	{
		private IDictionary<string, IAuthMetaUpdater> m_updaters;

		public AuthMetaUpdaterByMethod ()
		{
			m_updaters = new Dictionary<string, IAuthMetaUpdater> ();
		}

		public void AddUpdater (string _authMethod, IAuthMetaUpdater _updater)
		{
			// Uses the indexer, so registering the same method name again replaces the earlier
			// updater without throwing.
			m_updaters [_authMethod] = _updater;
		}

		/// <summary>
		/// Removes the mapping and returns whether one existed.
		/// </summary>
		public bool RemoveUpdater (string _authMethod)
		{
			return m_updaters.Remove (_authMethod);
		}

		#region IAuthMetaUpdater implementation

		public void UpdateMeta (AuthMethodInfo _info, string _serializedData)
		{
			IAuthMetaUpdater updater;
			// For an unregistered method, the call only logs a warning and returns, so the info's
			// Meta stays unchanged.
			if (!m_updaters.TryGetValue (_info.Method, out updater))
			{
				Logger.Warning ("No updater found for auth method: " + _info.Method + ", data=" + _serializedData, null);
				return;
			}

			updater.UpdateMeta (_info, _serializedData);
		}

		#endregion
	}
}
