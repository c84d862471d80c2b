using ValleRia.Events;

namespace ValleRia.Events {

/// <summary>
/// Describes a event based filter that can memoize its state.
/// </summary>

public interface IMemoizedEventBasedFilter : IEventBasedFilter {
	
	/// <summary>
	/// Resets the memoized state.
	/// </summary>
	void Reset ();
}
	
}	// ValleRia.Events
