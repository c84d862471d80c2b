/*
 * Contract returning one leaderboard's best-score ranking or all of them.
 */
namespace Brimenex.Leaderboards {
	public interface IBestRankingProvider {
		RankingInfo GetRanking(string _leaderboardID);
		RankingInfoContainer GetBestRankings();
	}
}
