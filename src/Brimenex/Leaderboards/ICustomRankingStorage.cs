/*
 * Extends custom-score ranking lookup with adding one ranking or a container.
 */
namespace Brimenex.Leaderboards {
	public interface ICustomRankingStorage : ICustomRankingProvider {
		void AddCustomScoreRanking(RankingInfo _info);
		void AddCustomScoreRankings(RankingInfoContainer _container);
	}
}
