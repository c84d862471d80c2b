namespace ValleRia.Alerts {

/// <summary>
/// The button types in ValleRia alerts.
/// </summary>

public enum AlertButtonType {

	/// <summary>
	/// Unknown button or null
	/// </summary>
	Unknown,
	
	/// <summary>
	/// Unknown is the first member, so a default value means no button.
	/// </summary>
	OK,
	Cancel,
	Yes,
	No
}

} // ValleRia.Alerts
