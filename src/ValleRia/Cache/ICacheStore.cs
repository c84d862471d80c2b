namespace ValleRia.Cache {

/// <summary>
/// Stores cache entries by key.
/// </summary>

public interface ICacheStore {
	/// <summary>
	/// Stores an entry, which is read back by its key through the indexer.
	/// </summary>
	void Store (CacheEntry _entry);
	void Remove (string _key);
	CacheEntry this [string _key] { get; }
}

} // ValleRia.Cache
