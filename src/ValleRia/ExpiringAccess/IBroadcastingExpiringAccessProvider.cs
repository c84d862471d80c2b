using ValleRia.Events;

namespace ValleRia.ExpiringAccess {

/// <summary>
/// An interface for providers of <see cref="ExpiringContent">expiring content</see>. Provides helper methods for dispatching events.
/// </summary>

public interface IBroadcastingExpiringAccessProvider : IExpiringAccessProvider, IEventDispatcher {

	/// <summary>
	/// Reports whether a feature was active recently, not only whether it is active now.
	/// </summary>
	bool WasFeatureRecentlyActive (string _featureID);
}

} // ValleRia.ExpiringAccess
