using ValleRia.Events;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// GameCircle leaderboards, reporting each result as a LeaderboardsSubmitResultEvent.
/// </summary>
public interface IGameCircleLeaderboardsHandler : ILeaderboardsHandler, IEventDispatcher {
}

}	// ValleRia.Games.Gamification.Events
