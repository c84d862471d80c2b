/*
 * Decides from a new score and the closest stored score whether rankings need refreshing.
 */
namespace Brimenex.Leaderboards {
	public interface IRankingRequestOptimizer {
		bool ShouldRefreshRankings(string _leaderboard, float _newScore, float _closestStoredScore);
		bool ScoresAreClose(float _newScore, float _closestScore);
	}
}
