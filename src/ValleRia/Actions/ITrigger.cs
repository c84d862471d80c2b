namespace ValleRia.Actions {

/// <summary>
/// A generic interface that describes a trigger mechanism - an entity that dispatches events that will 
/// cause an execution of a certain action.
/// 
/// Cannot specify an Event parameter due to Unity3D limitations on use of generic interfaces with UI events.
/// 
/// </summary>

public interface ITrigger {
	/// <summary>
	/// Queries whether the trigger is ready to trigger (fire its associated events).
	/// 
	/// Not directly used in ValleRia.
	/// </summary>
	/// <returns>true if the trigger is ready to fire its events, false otherwise</returns>
	bool IsReady ();
}


} // ValleRia.Actions
