namespace ValleRia.Network.Connectivity {

/// <summary>
/// Specifies the availability of the connection - synchronously i.e. immediately, or
/// asynchronously, given that the status is cached and the detection time is a fixed interval.
/// </summary>

public enum DetectionAvailability {
	/// <summary>
	/// Starts at 1, so a zero value matches neither mode.
	/// </summary>
	Synchronous = 1,    // immediately
	Asynchronous      // after a period of time
}


}   // ValleRia.Network.Connectivity
