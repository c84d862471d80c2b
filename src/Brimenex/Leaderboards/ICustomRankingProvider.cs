/*
 * Ranking lookup by leaderboard and score, with a separate closest-match variant.
 */
namespace Brimenex.Leaderboards {
	public interface ICustomRankingProvider {
		RankingInfo GetRanking(string _leaderboardID, float _score);
		RankingInfo GetClosestRanking(string _leaderboardID, float _score);
	}
}
