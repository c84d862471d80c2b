using System;
using UnityEngine;

namespace ValleRia.Games.Gamification {
/// <summary>
/// An interface that describes leaderboards related API.
/// </summary>
public interface ILeaderboardsHandler {
	/// <summary>
	/// This overload takes the score as a whole number of type long.
	/// </summary>
	[Obsolete("Use SubmitTo with integral (whole, non-fractional) number.")]
	void SubmitTo 		(string _id, long _score);
	
	/// <summary>
	/// Submits a time-based score.
	/// </summary>
	void SubmitTo 		(string _id, TimeSpan _time);

	void PresentOnScreen (string _id);	

	/// <summary>
	/// Shows the root leaderboard, which groups several leaderboards on platforms that have one.
	/// </summary>
	void PresentRootOnScreen (); // Some platforms provide ability to specify a root leaderboard, that consists of more than one (internal) leaderboard
}

}	// ValleRia.Games.Gamification
