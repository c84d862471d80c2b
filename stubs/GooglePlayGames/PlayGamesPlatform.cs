// Stand-in for the Google Play Games plugin: nobody is ever signed in; sign-in, scores and achievements answer failed through the callback given.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		private PlayGamesPlatform()
		{
		}

		public static PlayGamesPlatform Instance
		{
			get { return instance; }
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			// As the service does, it answers later, on a frame of the engine's.
			if(callback != null) { UnityEngine.EngineLoop.AnswerNextFrame(() => callback(false)); }
		}

		public bool IsAuthenticated()
		{
			return false;
		}

		public void SignOut()
		{
		}

		public string GetUserId()
		{
			return null;
		}

		public string GetUserDisplayName()
		{
			return null;
		}

		public string GetUserEmail()
		{
			return null;
		}

		public string GetUserImageUrl()
		{
			return null;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if(callback != null) { callback(false); }
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if(callback != null) { callback(false); }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if(callback != null) { callback(false); }
		}

		public void ShowAchievementsUI()
		{
		}

		public void ShowLeaderboardUI()
		{
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
		}
	}
}
