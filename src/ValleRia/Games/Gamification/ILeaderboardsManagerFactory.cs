using UnityEngine;

namespace ValleRia.Games.Gamification {
/// <summary>
/// Interface of a factory that provides generic API for the instantiation of achievement
/// managers specific to the current platform.
/// </summary>
public interface ILeaderboardsManagerFactory {
	/// <summary>
	/// Creates the leaderboards manager for the current platform.
	/// </summary>
	AbstractLeaderboardsManager CreateLeaderboardsMgr ();
}
	
}	// ValleRia.Games.Gamification
