namespace ValleRia.Actions {
	
/// <summary>
/// Describes the state of the action.
/// </summary>

public enum ActionState {
	/// <summary>
	/// The action states run in order: not started, executing, complete.
	/// </summary>
	NotStarted,
	Executing,
	Complete
}


} // ValleRia.Actions
