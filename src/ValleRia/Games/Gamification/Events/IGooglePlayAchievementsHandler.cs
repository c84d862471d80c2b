using ValleRia.Events;
using ValleRia.Games.Gamification.Services;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// Google Play achievements, reporting each result as an AchievementsSubmitResultEvent.
/// </summary>
public interface IGooglePlayAchievementsHandler : IAchievementsHandler, IGooglePlayAchievementsSpecifics, IEventDispatcher {
}

}	// ValleRia.Games.Gamification.Events
