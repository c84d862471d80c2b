using System;

namespace ValleRia.ExpiringAccess {

/// <summary>
/// An interface that provides abstraction of the methods that activate and deactivate (yes, it even has a let's-go-on-vacation 
/// feature) access to certain features (abilities) of the game.
/// </summary>

public interface IExpiringAccessActivator {
	
	/// <summary>
	/// Activates a feature for the specified period of time.
	/// </summary>
	/// <param name="_featureID">the ID of the feature</param>
	/// <param name="_duration">the duration for which the particular feature will be accessible</param>
	void ActivateFeature (string _featureID, TimeSpan _duration);
	
	/// <summary>
	/// Indefinitely activates ('for life') a feature.
	/// </summary>
	/// <param name="_featureID">the feature to activate</param>
	void ActivateFeature (string _featureID);

	/// <summary>
	/// Ends access to a feature, whether it was given a duration or granted indefinitely.
	/// </summary>
	void DeactivateFeature (string _featureID);
}

} // ValleRia.ExpiringAccess
