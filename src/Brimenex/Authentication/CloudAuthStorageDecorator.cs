/*
 * Keeps auth-method records in a wrapped IAuthStorage and turns cloud provider activations into
 * logins. The constructor registers this object as a listener on the broadcasting provider, and
 * notify hands AuthProviderActivated events to HandleAuthProviderActivation, which reacts only to
 * the "cloud" provider. A cloud login starts only when the user ID just changed and no method
 * ranked above "cloud" in the priority list is active. All storage queries and deactivations go
 * straight to the wrapped storage.
 */
using ValleRia.Events;
using ValleRia.Logging;
using System.Collections.Generic;

namespace Brimenex.Authentication
{
	public class CloudAuthStorageDecorator : IAuthStorage, IEventReceiver
	{
		private IBroadcastingAuthenticationProvider m_storageProvider;
		private IAuthStorage m_internalStorage;
		private IList<string> m_authsByPriority;

		public CloudAuthStorageDecorator(IAuthStorage _internalStorage, IBroadcastingAuthenticationProvider _storageProvider, IList<string> _authsByPriority)
		{
			m_internalStorage = _internalStorage;
			m_storageProvider = _storageProvider;
			m_authsByPriority = _authsByPriority;

			// Registering here means events can arrive as soon as construction ends; nothing in
			// this class removes the listener again.
			m_storageProvider.AddListener(this);
		}

		public void ActivateMethod(string _method, string _uuid)
		{
			m_internalStorage.ActivateMethod(_method, _uuid);
			Brimenex.Core.Luminus.Instance.LoginWithAuthMethod(new AuthMethodInfo(_method, _uuid));
		}

		/// <summary>
		/// Unlike ActivateMethod, this path never records the method in the wrapped storage; it
		/// only starts a login, and does nothing at all when _doLogin is false.
		/// </summary>
		private void ActivateCloudMethod(string _method, string _uuid, bool _doLogin)
		{
			if (_doLogin)
			{
				Logger.Info("Received request to login with cloud auth method: " + _method + " --> " + _uuid);

				if (CloudShouldBeActivated())
				{
					Logger.Info("Will now login with auth method: " + _method + " --> " + _uuid);
					Brimenex.Core.Luminus.Instance.LoginWithAuthMethod(new AuthMethodInfo(_method, _uuid));
				}
				else
				{
					Logger.Info("The user is already logged in using an auth method with higher priority, so we won't be using the cloud login.");
				}
			}
		}

		public void DeactivateMethod(string _method)
		{
			m_internalStorage.DeactivateMethod(_method);
		}

		public void DeactivateAllMethods()
		{
			m_internalStorage.DeactivateAllMethods();
		}

		public IList<AuthMethodInfo> ActiveMethods
		{
			get
			{
				return m_internalStorage.ActiveMethods;
			}
		}

		public IList<AuthMethodInfo> PastMethods
		{
			get
			{
				return m_internalStorage.PastMethods;
			}
		}

		public bool MethodIsNowActive(string _method)
		{
			return m_internalStorage.MethodIsNowActive(_method);
		}

		public bool MethodIsNowInactive(string _method)
		{
			return m_internalStorage.MethodIsNowInactive(_method);
		}

		public bool MethodHasEverBeenActive(string _method)
		{
			return m_internalStorage.MethodHasEverBeenActive(_method);
		}

		public AuthMethodInfo GetMethodInfo(string _method, out bool _active)
		{
			return m_internalStorage.GetMethodInfo(_method, out _active);
		}

		private bool CloudShouldBeActivated()
		{
			// Walks the list from highest priority down: reaching "cloud" first allows it, while
			// an active method found earlier blocks it. Example: with ["facebook", "cloud"] and
			// facebook active, the loop returns false on the first entry; with facebook inactive
			// it returns true on the second. A list without "cloud" returns true only if none of
			// its methods is active.
			foreach (string method in m_authsByPriority)
			{
				Logger.Debug(">> CloudShouldBeActivated checking method: " + method);
				if (method == "cloud")
				{
					return true;	// cloud has the highest priority in auths, so we can return
				}
				if (MethodIsNowActive(method))
				{
					Logger.Debug("     " + method + " is currently active, will not activate cloud");
					return false;
				}
			}
			return true;	// normally if user is not logged in with any higher priority auth, this function will end with return true
		}

		private void HandleAuthProviderActivation(AuthProviderActivated _event)
		{
			if (_event.Provider.UniqueProviderId == "cloud")
			{
				ActivateCloudMethod(_event.Provider.UniqueProviderId, _event.Provider.UniqueId, _event.UserIDJustChanged);
			}
		}

		public void notify(Event _event)
		{
			if (_event.type == "AuthProviderActivated")
				HandleAuthProviderActivation(_event as AuthProviderActivated);
		}
	}
}
