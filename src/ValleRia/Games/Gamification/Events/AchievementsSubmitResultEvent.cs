using ValleRia.Events;

namespace ValleRia.Games.Gamification.Events {
/// <summary>
/// Sent when a platform answers an achievement's progress report.
/// </summary>
public class AchievementsSubmitResultEvent : Event {
	public const string EVENT_ID = "AchievementsSubmitResultEvent";

	public AchievementsSubmitResultEvent(string _achievementID, bool _success) : base(EVENT_ID) {
		AchievementID = _achievementID;
		Success = _success;
	}

	public string AchievementID { get; private set; }
	public bool Success { get; private set; }
}

}	// ValleRia.Games.Gamification.Events
