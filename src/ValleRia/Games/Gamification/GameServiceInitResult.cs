using ValleRia.Events;

namespace ValleRia.Games.Gamification {
/// <summary>
/// Sent by a game service when its initialization ends, with the config it was given.
/// </summary>
public class GameServiceInitResult : Event {
	public const string EVENT_ID = "GameServiceInitResult";

	public GameServiceInitResult(bool _success, GameServiceConfig _config) : base(EVENT_ID) {
		Success = _success;
		Config = _config;
	}

	public bool Success { get; private set; }
	public GameServiceConfig Config { get; private set; }
}

}	// ValleRia.Games.Gamification
