using System.Collections.Generic;

using ValleRia.Events;

namespace ValleRia.Application {

/// <summary>
/// Registers services by key and provides access to them.
/// </summary>
/// <typeparam name="TKey">the service key</typeparam>

public interface IServiceLocator<TKey> : IEventDispatcher {

	/// <summary>
	/// Registers a service under a key; the services are stored as plain objects.
	/// </summary>
	void AddService (TKey _key, object _service);

	bool RemoveService (TKey _key);

	/// <summary>
	/// Returns the service registered under the key, cast to the requested type.
	/// </summary>
	TClass GetService<TClass> (TKey _key);

	IList<object> AllServices { get; }

	IList<TKey> ServiceKeys { get; }

	/// <summary>
	/// Use this to check for a key before calling GetService.
	/// </summary>
	bool HasService (TKey _key);
}

} // ValleRia.Application
