namespace ValleRia.Actions {

/// <summary>
/// Specifies why an action completed.
/// </summary>
public enum ActionCompletionResult {
	/// <summary>
	/// Starts at 1, so a zero value matches neither result.
	/// </summary>
	Completed = 1,
	Aborted
}


} // ValleRia.Actions
