namespace ValleRia.Games {
/// <summary>
/// The contract for roller class that increases or decreases a number.
/// The base class for the number roller does the job of calculating the value change
/// but does not display it under any form. That is the job of the specialized 
/// roller subclasses.
/// </summary>

public interface INumberRoller  {

	/// <summary>
	/// Rolls the number to the specified value.
	/// </summary>
	/// <param name="n">N.</param>
	/// <returns>The to.</returns>
	void RollTo (double _n);
	
	/// <summary>
	/// Sets the value of the number immediately.
	/// </summary>
	/// <param name="_n">N.</param>
	void SetValueImmediately (double _n);

	/// <summary>
	/// Start and Stop control whether the roller dispatches events and applies its result.
	/// </summary>
	void Start ();

	void Stop ();	// stopping the roll does not mean that the roller will rollTo its target
					// it simply means that the roller will stop dispatching events and executing
					// the roll's final result

	// Querying
	double TargetValue { get; }
	/// <summary>
	/// TargetValue holds the value being rolled towards, and IsRolling tells whether a roll is in
	/// progress.
	/// </summary>
	bool IsRolling { get; }
}

}	// ValleRia.Games.
