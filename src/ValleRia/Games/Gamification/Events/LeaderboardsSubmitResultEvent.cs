/*
 * Carries the outcome of one score submission: the leaderboard id, the score sent and whether it
 * succeeded, all fixed by the constructor.
 */
using ValleRia.Events;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// Sent when a platform answers a score submission.
/// </summary>
public class LeaderboardsSubmitResultEvent : Event {
	/// <summary>
	/// This is the type name that receivers match when they filter by type.
	/// </summary>
	public const string EVENT_ID = "LeaderboardsSubmitResultEvent";

	public LeaderboardsSubmitResultEvent(string _leaderboardID, long _score, bool _success) : base(EVENT_ID) {
		LeaderboardID = _leaderboardID;
		Score = _score;
		Success = _success;
	}

	public string LeaderboardID { get; private set; }
	public long Score { get; private set; }
	public bool Success { get; private set; }
}

}	// ValleRia.Games.Gamification.Events
