namespace ValleRia.Events {

/// <summary>
/// An filter that operates on a specific event. The idea is that the filter should be available at 
/// logic that manages events and a certain set of events will go through the filter before being 
/// fully dispatched.
/// </summary>

public interface IEventBasedFilter {
	
	/// <summary>
	/// Queries if there is a new event relevant to the filter.
	/// </summary>
	/// <param name="_event">the event to check</param>
	/// <returns>true if new event was detected, false otherwise</returns>
	bool CheckForNewEvent (Event _event);
}

} // ValleRia.Events
