namespace ValleRia.Alerts {

/// <summary>
/// The alert types in ValleRia alerts.
/// </summary>

public enum AlertType {
	/// <summary>
	/// Starts at 1, so a zero value matches no alert type.
	/// </summary>
	OK = 1,
	OKCancel,
	YesNoCancel
}

} // ValleRia.Alerts
