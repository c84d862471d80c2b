namespace ValleRia.Cache {

/// <summary>
/// Holds a flag for each cache key.
/// </summary>

public interface ICacheState {
	/// <summary>
	/// Holds one boolean flag per cache key, read and written through the indexer.
	/// </summary>
	bool this [string _key] { get; set; }
}

} // ValleRia.Cache
