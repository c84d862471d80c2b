/*
 * Contract returning a leaderboard's best score as a float.
 */
namespace Brimenex.Leaderboards {
	public interface IBestScoreProvider {
		float GetBestScore(string _leaderboardID);
	}
}
