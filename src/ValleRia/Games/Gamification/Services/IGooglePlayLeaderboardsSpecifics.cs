using UnityEngine;
using System;

namespace ValleRia.Games.Gamification.Services {
/// <summary>
/// An interface that defines the Google Play specific API for leaderboards (that the generic components should not be aware of).
/// </summary>
public interface IGooglePlayLeaderboardsSpecifics {
	/// <summary>
	/// Both overloads also take a score tag.
	/// </summary>
	[Obsolete("Use the version that takes score as decimal.")]
	void SubmitTo (string _id, long _score, string _scoreTag);
	void SubmitTo (string _id, TimeSpan _time, string _scoreTag);
}

}	// ValleRia.Games.Gamification.Services
