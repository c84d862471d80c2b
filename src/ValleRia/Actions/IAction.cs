using ValleRia.Events;

namespace ValleRia.Actions {
/// <summary>
/// Specifies the contract for action.
/// </summary>

public interface IAction : IEventDispatcher {

	// Execution
	void Execute ();
	/// <summary>
	/// Callers can check CanAbortWhileExecuting before aborting an action that is running.
	/// </summary>
	void Abort ();
	void Reset ();

	// Query

	ActionState State { get; }
	bool CanAbortWhileExecuting { get; }
	bool WasAborted { get; }
	/// <summary>
	/// By default the speed also applies to nested actions, since _recursive is true.
	/// </summary>
	void SetExecutionSpeed(ExecutionSpeed _speed, bool _recursive = true);
	void FastForward(bool _recursive = true);
	
	ExecutionSpeed ExecutionSpeed { get; }
}

} // ValleRia.Actions
