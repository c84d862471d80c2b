namespace ValleRia.Actions {

/// <summary>
/// Specifies the possible results of validating a predicate action predicate.
/// </summary>

public enum PredicateActionResult {
	
	/// <summary>
	/// The condition on which the predicate depends has been validated for truth.
	/// </summary>
	Finished,
	
	/// <summary>
	/// The condition on which the predicate depends has not been fulfilled yet.
	/// </summary>
	Ongoing
}






} // ValleRia.Actions
