namespace ValleRia.CloudStorage.Events {

/// <summary>
/// Specifies why the data in the cloud storage changed.
/// </summary>

public enum DataChangeReason {
	/// <summary>
	/// Reasons the data in the cloud storage changed.
	/// </summary>
	InitialSync,
	ServerChange,
	QuotaViolation,
	AccountChange
}

} // ValleRia.CloudStorage.Events
