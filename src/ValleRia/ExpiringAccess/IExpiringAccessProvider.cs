	using System.Collections.Generic;

namespace ValleRia.ExpiringAccess {
/// <summary>
/// An interface for querying of access to the system abilities that can be temporarily blocked. 
/// </summary>	
public interface IExpiringAccessProvider {

	/// <summary>
	/// Returns an IList of active features.
	/// </summary>
	IList<ExpiringContent> ActiveFeatures { get; }
	/// <summary>
	/// The same active features as ActiveFeatures, given as IDs only.
	/// </summary>
	IList<string> ActiveFeatureIDs { get; }

	/// <summary>
	/// Returns the expiring content record of a single feature.
	/// </summary>
	ExpiringContent GetFeatureInfo (string _featureID);

	/// <summary>
	/// Queries whether a feature is active.
	/// </summary>
	bool IsFeatureActive (string _featureID);
}
} // ValleRia.ExpiringAccess
