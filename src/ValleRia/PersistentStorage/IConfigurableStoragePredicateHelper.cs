using System;

namespace ValleRia.PersistentStorage {
/// <summary>
/// Helps implementors of configurable storages by providing and 
/// processing predicates for figuring out if an entry in the 
/// persistent storage already exists.
/// </summary>	
public interface IConfigurableStoragePredicateHelper {
	
	/// <summary>
	/// The method allows clients to specify a custom predicate for determing whether an entry exists. If there is no registered predicate,
	/// implementors should rely on the platform's default.
	/// </summary>
	/// <param name="_key">the key for which to register the predicate</param>
	/// <param name="_predicate">the predicate to use to test</param>
	void RegisterPredicate (string _key, Func<string, IPersistentStorage, bool> _predicate);

	/// <summary>
	/// Checks the key entry in the passed storage.
	/// </summary>
	/// <param name="_key">the entry/key to check</param>
	/// <returns>
	/// true if the entry exists, false otherwise
	/// </returns>
	bool CheckEntry (string _key);
}
}	// ValleRia.PersistentStorage
