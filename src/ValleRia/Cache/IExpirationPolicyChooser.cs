namespace ValleRia.Cache {

/// <summary>
/// Chooses an expiration policy depending on the cache state.
/// </summary>

public interface IExpirationPolicyChooser {
	/// <summary>
	/// Picks an expiration policy based on the current cache state.
	/// </summary>
	IExpirationPolicy GetExpirationPolicy (ICacheState _state);
}

} // ValleRia.Cache
