namespace ValleRia.Analytics {

/// <summary>
/// Provides a public API for filtering analytics events.
/// </summary>
public interface IEventFilter {

	/// <summary>
	/// Queries whether a certain ananlytics event is allowed.
	/// </summary>
	/// <returns>true of the analytics event is permitted, false if it is not allowed</returns>
	/// <param name="_eventID">Event I.D.</param>
	/// <param name="_params">Event parameters.</param>
		
	bool AllowEvent (string _eventID, object _params);
}
} // ValleRia.Analytics
