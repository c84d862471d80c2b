using GooglePlayGames;

using ValleRia.Events;
using ValleRia.Games.Gamification;
using ValleRia.Games.Gamification.Services;
using ValleRia.Games.Gamification.Events;

// Wrappers around the Google Play Games functionality. The packaged prefab etc acts on a large collection of achievements,
// and we did not want to use that setup.
namespace ValleRia.Unity.Games.Achievements
{
	/// <summary>
	/// Each call reports its outcome later, from the plugin callback, as an
	/// AchievementsSubmitResultEvent.
	/// </summary>
	public class GooglePlayHandler : EventDispatcher, IGooglePlayAchievementsHandler
	{
		public GooglePlayHandler()
		{
		}

		//=====================================
		// IAchievementsHandler
		//=====================================

		public void SetProgress(string _id, uint _current, uint _total)
		{
			//increment the progress of a given achievement ID by a percentage
			PlayGamesPlatform.Instance.ReportProgress(_id, (100.0f * _current) / _total, (bool _success) => 
				{
					// The percent sent above is 100 * _current / _total in float, e.g. 3 of 12
					// gives 25; a _total of 0 gives infinity, or NaN when _current is 0 too.
					BroadcastResult(_success, _id);
				}
			);
		}

		/// <summary>
		/// Reporting 100 percent is what unlocks; there is no separate unlock call.
		/// </summary>
		public void Unlock(string _id)
		{
			//instantly unlock a given achievement fixing its percentage to 100%
			PlayGamesPlatform.Instance.ReportProgress(_id, 100.0, (bool _success) => 
				{
					BroadcastResult(_success, _id);
				}
			);
		}

		public void PresentAchievementsOnScreen()
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}

		//=====================================
		// IGooglePlayAchievementsSpecifics
		//=====================================

		//increment the steps of incremental achievements by a given amount of steps
		public void Increment(string _id, uint _numSteps)
		{
			// A _numSteps above int.MaxValue wraps to a negative step count in this cast.
			PlayGamesPlatform.Instance.IncrementAchievement(_id, (int) _numSteps, (bool _success) => 
				{
					BroadcastResult(_success, _id);
				}
			);
		}

		//mark as revealed a hidden achievement i.e. make it visible on Google Play Games APIs
		public void Reveal(string _id)
		{
			//there is no method for forcing the reveal of a secret achievement in the current version of the plugin.
			//reveal is tied to the reporting of an actual progress on top of the previously mentioned hidden mode
			PlayGamesPlatform.Instance.ReportProgress(_id,  0.0, (bool _success) => 
				{
					BroadcastResult(_success, _id);
				}
			);
		}

		//=====================================
		// Private
		//=====================================

		private void BroadcastResult(bool _success, string _achievementID)
		{
			// One event per callback, carrying the id so listeners can match results to the
			// achievement they submitted.
			DispatchEvent( new AchievementsSubmitResultEvent( _achievementID, _success ));
		}
	}
}
