using UnityEngine;

namespace ValleRia.Games.Gamification {
/// <summary>
/// An interface that describes achievement manipulation API.
/// </summary>
public interface IAchievementsHandler {
	/// <summary>
	/// Reports progress as the current amount against a total, both unsigned.
	/// </summary>
	void SetProgress 					(string _id, uint _current, uint _total);
	void Unlock 						(string _id);
	void PresentAchievementsOnScreen 	();
}

}	// ValleRia.Games.Gamification
