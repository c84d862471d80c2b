using ValleRia.Events;
using ValleRia.Games.Gamification;

namespace ValleRia.Unity.Games.Achievements
{
	/// <summary>
	/// GameCircle achievements.
	/// </summary>
	public interface IGameCircleAchievementsHandler : IAchievementsHandler, IEventDispatcher
	{
	}
}
