using UnityEngine;

namespace ValleRia.Games.Gamification.Services {
/// <summary>
/// An interface that defines generic API for Google Play achievement handler.
/// </summary>
public interface IGooglePlayAchievementsSpecifics {
	/// <summary>
	/// Adds steps to an achievement that has steps.
	/// </summary>
	void Increment (string _id, uint _numSteps);
	void Reveal (string _id);
}

}	// ValleRia.Games.Gamification.Services
