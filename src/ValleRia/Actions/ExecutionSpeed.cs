namespace ValleRia.Actions {
	
/// <summary>
/// Specifies the possible execution speed of animated actions.
/// </summary>

public enum ExecutionSpeed {
	/// <summary>
	/// Starts at 1, so a zero value matches no speed.
	/// </summary>
	Normal = 1,
	FastForward
}


} // ValleRia.Actions
