using ValleRia.Events;

namespace ValleRia.Games.Gamification.Services {
/// <summary>
/// Google Play leaderboards, reporting each result as a LeaderboardsSubmitResultEvent.
/// </summary>
public interface IGooglePlayLeaderboardsHandler : ILeaderboardsHandler, IGooglePlayLeaderboardsSpecifics, IEventDispatcher {
}

}	// ValleRia.Games.Gamification.Services
