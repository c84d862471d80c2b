/*
 * Extends best-ranking lookup with adding one ranking or a whole container.
 */
namespace Brimenex.Leaderboards {
	public interface IBestRankingStorage : IBestRankingProvider {
		void AddBestScoreRanking(RankingInfo _info);
		void AddBestScoreRankings(RankingInfoContainer _container);
	}
}
