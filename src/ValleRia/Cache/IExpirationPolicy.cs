namespace ValleRia.Cache {

/// <summary>
/// Decides whether a cache entry is still valid and whether it should be deleted.
/// </summary>

public interface IExpirationPolicy {
	/// <summary>
	/// An entry that is not valid may still be kept; ShouldDelete decides removal separately.
	/// </summary>
	bool IsValid (CacheEntry _entry);
	bool ShouldDelete (CacheEntry _entry);
}

} // ValleRia.Cache
