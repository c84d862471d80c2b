/*
 * Combines all three ranking lookups and adds overloads that request rankings for one or several
 * leaderboards, with or without a score.
 */
using System.Collections.Generic;
using ValleRia.Utils;

namespace Brimenex.Leaderboards {
	public interface ILeaderboardsMgr : IRankingProvider, IBestRankingProvider, ICustomRankingProvider {
		void RequestRankings(IList<string> _leaderboards);
		void RequestRankings(IList<Pair<string, float>> _leaderboardParams);
		void RequestRankings(string _leaderboard);
		void RequestRankings(string _leaderboard, float _score);

		RankingInfo GetClosestRankingOrNull(string _leaderboardID, float _score);
	}
}
