using ValleRia.Events;

namespace ValleRia.Actions {

/// <summary>
/// Describes a special action that will be completed depending on the result of provided predicate.
/// </summary>

public interface IPredicateAction : IAction {

	/// <summary>
	/// Returns true if predicate has resolved to true (the action is finished) and false 
	/// otherwise (the action has not been completed)
	/// </summary>
	PredicateActionResult IsFinished { get; }
}


} // ValleRia.Actions
