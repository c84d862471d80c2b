namespace ValleRia.Games.Gamification {
/// <summary>
/// Settings handed to IGameService.Initialize; each platform's config derives from it.
/// </summary>
public class GameServiceConfig {
}

}	// ValleRia.Games.Gamification
