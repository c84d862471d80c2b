namespace ValleRia.Games.Gamification.Services {

/// <summary>
/// Provides abstraction of the factory method that creates the leaderboard handler for Google Play gaming service.
/// </summary>

public interface IGooglePlayLeaderboardsFactory {
	/// <summary>
	/// Creates the Google Play leaderboards handler.
	/// </summary>
	IGooglePlayLeaderboardsHandler CreateHandler ();
}
	
}	// ValleRia.Games.Gamification.Services
