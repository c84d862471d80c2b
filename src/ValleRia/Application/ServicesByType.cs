using System;
using System.Collections.Generic;

using ValleRia.Events;

namespace ValleRia.Application
{
	/// <summary>
	/// Process-wide service registry keyed by Type, backed by a single locator created once in the
	/// static constructor.
	/// </summary>
	public static class ServicesByType
	{
		private static IServiceLocator<Type> locator;

		static ServicesByType()
		{
			locator = new ServiceLocator<Type>();
		}


		/// <summary>
		/// The key is not checked against the service's runtime type, so GetService later finds it
		/// only if the key equals the requested type.
		/// </summary>
		public static void AddService(Type _key, object _service)
		{
			locator.AddService(_key, _service);
		}


		public static bool RemoveService(Type _key)
		{
			return locator.RemoveService(_key);
		}


		/// <summary>
		/// Looks up by exactly typeof(TClass); a service registered under a base type or interface
		/// is found only when that same type is requested.
		/// </summary>
		public static TClass GetService<TClass>()
		{
			return locator.GetService<TClass>(typeof(TClass));
		}


		public static IList<object> AllServices
		{
			get {
				return locator.AllServices;
			}
		}


		public static IList<Type> ServiceKeys
		{
			get {
				return locator.ServiceKeys;
			}
		}


		/// <summary>
		/// Matches the exact type key, the same way GetService does.
		/// </summary>
		public static bool HasService<TClass>()
		{
			return locator.HasService(typeof(TClass));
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
