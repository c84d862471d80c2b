using ValleRia.Events;

namespace ValleRia.Games.Gamification {
/// <summary>
/// Sent by a game service when a player sign-in ends.
/// </summary>
public class GameServiceAuthResult : Event {
	public const string EVENT_ID = "GameServiceAuthResult";

	public GameServiceAuthResult(bool _success) : base(EVENT_ID) {
		Success = _success;
	}

	public bool Success { get; private set; }

	public override string ToString() {
		return string.Format("[GameServiceAuthResult: Success={0}]", Success);
	}
}

}	// ValleRia.Games.Gamification
