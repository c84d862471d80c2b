namespace ValleRia.Network.Connectivity.Events {

/// <summary>
/// Provides different types of connection result events that a connectivity detector could dispatch.
/// <para/>
/// UPDATE: This data is no longer triggered by the query. i.e. the connection detector will dispatch different
/// events for successful or negative results
/// </summary>

public enum ConnectionResultType {

	/// <summary>
	/// Is for events that denote that a connectivity detection has been successfully completed.
	/// This event does not imply that the device is connected or not, no that 
	/// the result will always be delivered. It should be used only for figuring
	/// out whether a detection cycle has completed.
	/// </summary>
	DetectionCompleted = 1,


	/// <summary>
	/// The connection status has been stable for more than half of the stability period in the last performed
	/// connection query. 
	/// 
	/// Clients of a connection detector should rely on these events only when
	/// they need to do thins like server sync, where network stability should be more important
	/// than constantly querying for connection changes.
	/// </summary>
	StableStatusChanged,


	/// <summary>
	/// An event type indicating that the status of the connection has changed since the last connection 
	/// status query. Clients of a connection detector should rely on these events when they precisely need
	/// to take action (display information/block access/start downloads/etc.) on any change to the 
	/// connection status.
	/// </summary>
	StatusChanged,

	/// <summary>
	/// Dispatched when a connection query completes.
	/// </summary>
	QueryCompleted
}

} // Network.Connectivity.Events
