using ValleRia.Events;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// Sent when a platform answers a score submission.
/// </summary>
public class LeaderboardsSubmitResultEvent : Event {
	public const string EVENT_ID = "LeaderboardsSubmitResultEvent";

	public LeaderboardsSubmitResultEvent(string _leaderboardID, long _score, bool _success) : base(EVENT_ID) {
	}
}

}	// ValleRia.Games.Gamification.Events
