using System.Collections.Generic;

namespace ValleRia.PersistentStorage {
/// <summary>
/// A submodule to the <see cref="IPersistentStorage" /> parent
/// module that provides an interface for only read operations.
/// Is useful for code that does not require write access to the
/// persistent store.
/// </summary>

public interface IReadOnlyPersistentStorage {

	#region "Getter"
	/// <summary>
	/// The overload with a default returns that value when the key is absent.
	/// </summary>
	T		Get<T> (string _key);
	T		Get<T> (string _key, T _default);	// gets the value of a key read from the storage; gets a default value
	#endregion

	#region "Query"
	/// <summary>
	/// Use this to check for a key before a Get without a default.
	/// </summary>
	bool		Exists (string _key);
	#endregion


	#region Required methods

	/// <summary>
	/// Lists every key currently in the storage.
	/// </summary>
	IEnumerable<string>	AllKeys { get;}
	#endregion
}
}	
