namespace ValleRia.Actions {

/// <summary>
/// Provides API for generic execution of actions.
/// </summary>
public interface IFlowManager {

	/// <summary>
	/// Executes the specified action.
	/// </summary>
	/// <param name="_action">Action to execute.</param>
	/// <returns>void.</returns>
	void RunAction (IAction _action);

	/// <summary>
	/// Clears the currently running action.
	/// </summary>
	/// <returns>void.</returns>
	void ClearAction ();
}

} // ValleRia.Actions
