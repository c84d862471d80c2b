using System.Collections.Generic;

using ValleRia.Events;

namespace ValleRia.Application
{
	/// <summary>
	/// Process-wide service registry keyed by string, backed by a single locator created once in
	/// the static constructor.
	/// </summary>
	public static class ServicesByID
	{
		/// <summary>
		/// Shared by every caller; listeners added here receive the set and remove events of all
		/// string-keyed services.
		/// </summary>
		private static IServiceLocator<string> locator;

		static ServicesByID()
		{
			locator = new ServiceLocator<string>();
		}


		public static void AddService(string _key, object _service)
		{
			locator.AddService(_key, _service);
		}


		public static bool RemoveService(string _key)
		{
			return locator.RemoveService(_key);
		}


		/// <summary>
		/// Returns default(TClass) when the key is absent; a stored service of another type throws
		/// on the cast.
		/// </summary>
		public static TClass GetService<TClass>(string _key)
		{
			return locator.GetService<TClass>(_key);
		}


		public static IList<object> AllServices
		{
			get
			{
				return locator.AllServices;
			}
		}


		public static IList<string> ServiceKeys
		{
			get
			{
				return locator.ServiceKeys;
			}
		}


		/// <summary>
		/// TClass plays no part in the check; only the key decides the result.
		/// </summary>
		public static bool HasService<TClass>(string _key)
		{
			return locator.HasService(_key);
		}


		/// <summary>
		/// Adds a listener to the dispatcher of this service.
		/// </summary>
		/// <param name="_listener">A listener for the service</param>
		/// <param name="_priority">The level of priority that you want this listener to have</param>
		public static void AddListener(IEventReceiver _listener, int _priority)
		{
			locator.AddListener(_listener, _priority);
		}


		/// <summary>
		/// Adds a listener to the dispatcher of this service.
		/// </summary>
		/// <param name="_listener">A listener for the service</param>
		public static void AddListener(IEventReceiver _listener)
		{
			locator.AddListener(_listener);
		}


		/// <summary>
		/// Removes a listener from the dispatcher of the service.
		/// </summary>
		/// <param name="_listener">A listener that should no longer listen to events from this serviceWasSet</param>
		public static void RemoveListener(IEventReceiver _listener)
		{
			locator.RemoveListener(_listener);
		}


		/// <summary>
		/// Indicates whether a listener is registered on the dispatcher of the service.
		/// </summary>
		/// <param name="_listener">A listener</param>
		/// <returns><code>true</code> when the given listener is registered on the dispatcher.</returns>
		public static bool HasListener(IEventReceiver _listener)
		{
			return locator.HasListener(_listener);
		}


		/// <summary>
		/// Dispatches an event to the dispatcher of this service.
		/// </summary>
		public static void DispatchEvent(Event _event)
		{
			locator.DispatchEvent(_event);
		}
	}
}
