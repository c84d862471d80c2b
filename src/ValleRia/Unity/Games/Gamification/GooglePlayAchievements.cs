using ValleRia.Games.Gamification;

namespace ValleRia.Unity.Games.Gamification
{
	/// <summary>
	/// Achievements on Google Play Games.
	/// </summary>
	public class GooglePlayAchievements : AbstractAchievementsManager
	{
		public GooglePlayAchievements(ValleRia.Unity.Games.Achievements.GooglePlayHandler _handler)
			: base(_handler)
		{
		}
	}
}
