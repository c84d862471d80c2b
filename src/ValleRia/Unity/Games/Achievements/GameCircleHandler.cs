/*
 * Achievements handler whose methods all do nothing: progress, unlocks and display requests are
 * accepted, and no result events are dispatched.
 */
using ValleRia.Events;
using ValleRia.Games.Gamification;
using ValleRia.Games.Gamification.Services;

namespace ValleRia.Unity.Games.Achievements
{
	public class GameCircleHandler : EventDispatcher, IGameCircleAchievementsHandler
	{
		// ====================================
		// IAchievementsHandler
		// ====================================

		public GameCircleHandler()
		{
		}
			
		public void SetProgress(string _id, uint _current, uint _total)
		{
		}

		public void Unlock(string _id)
		{
		}

		public void PresentAchievementsOnScreen()
		{
		}
	}
}
