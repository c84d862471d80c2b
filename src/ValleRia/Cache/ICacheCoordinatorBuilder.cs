namespace ValleRia.Cache {

/// <summary>
/// Provides a cache coordinator.
/// </summary>

public interface ICacheCoordinatorBuilder {
	/// <summary>
	/// Exposes the cache coordinator that has been built.
	/// </summary>
	CacheCoordinator CacheCoordinator { get; }
}

} // ValleRia.Cache
