using ValleRia.Events;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// Sent when a platform answers an achievement's progress report.
/// </summary>
public class AchievementsSubmitResultEvent : Event {
	public const string EVENT_ID = "AchievementsSubmitResultEvent";

	public AchievementsSubmitResultEvent(string _achievementID, bool _success) : base(EVENT_ID) {
	}
}

}	// ValleRia.Games.Gamification.Events
