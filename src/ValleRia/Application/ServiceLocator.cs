/*
 * Keyed registry of service objects that announces every change through its own event dispatcher.
 * Adding or replacing a service raises a will-be-set event before the dictionary changes and a
 * was-set event after it. Removal raises the matching pair around the deletion, so listeners of
 * the first event still see the old state. Lookups and the key and service snapshots read the
 * dictionary without raising events.
 */
using System.Collections.Generic;
using System.Linq;

using ValleRia.Events;
using ValleRia.Utils;


namespace  ValleRia.Application
{
	public class ServiceLocator<TKey> : EventDispatcher, IServiceLocator<TKey>
	{
		private IDictionary<TKey, object> m_services;


		public ServiceLocator()
		{
			m_services = new Dictionary<TKey, object>();
		}


		public void AddService(TKey _key, object _service)
		{
			object prevService;
			
			if (!m_services.TryGetValue(_key, out prevService))
			{
				prevService = null;
			}

			// Also true when the key exists but holds null, because a stored null cannot be told
			// apart from a missing key here.
			bool firstTime = (prevService == null);

			DispatchEvent(new ServiceWillBeSetEvent<TKey>(_key, prevService, _service));

			m_services[_key] = _service;

			DispatchEvent(new ServiceWasSetEvent<TKey>(_key, _service, firstTime));
		}


		public bool RemoveService(TKey _key)
		{
			object service;

			if (!m_services.TryGetValue(_key, out service))
			{
				return false;
			}

			DispatchEvent(new ServiceWillBeRemovedEvent<TKey>(_key, service));

			m_services.Remove(_key);

			DispatchEvent(new ServiceWasRemovedEvent<TKey>(_key, service));

			return true;
		}


		public TClass GetService<TClass>(TKey _key)
		{
			object service;
			
			if (!m_services.TryGetValue(_key, out service))
			{
				return default(TClass);
			}

			return (TClass) service;
		}


		public IList<object> AllServices
		{
			get {
				return m_services.Values.ToList();
			}
		}


		public IList<TKey> ServiceKeys
		{
			get {
				return m_services.Keys.ToList();
			}
		}


		public bool HasService(TKey _key)
		{
			return m_services.ContainsKey(_key);
		}
	}
}
