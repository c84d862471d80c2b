/*
 * Converts a player's leaderboard ranking for a minigame into a 0 to 100 percentile. Both public
 * overloads map the game ID to a leaderboard ID, fetch a RankingInfo from the Luminus leaderboards
 * manager, and pass it to one private path. That path builds a live percentile, or an offline
 * placeholder named after the leaderboard when no ranking is found.
 */
using ValleRia.Logging;
using Brimenex.Core;
using Brimenex.Leaderboards;

namespace ZENLALIA
{
	namespace Competition
	{
    	public class RankingsBasedCompetitionStatsProvider : ICompetitionStatsProvider
    	{
            public RankingsBasedCompetitionStatsProvider()
            {
            }
            
            public PercentileInfo GetMinigameScorePercentile(string _gameID, float _score)
            {
                string leaderboard = ZENLALIASocialUtils.GetMinigameScoreLeaderboardID(_gameID);
                // Looks up the rank the given score would hold; the closest-match fallback below
                // may still return null.
                RankingInfo ranking = Luminus.Instance.LeaderboardsMgr.GetRanking(leaderboard, _score);
                if (ranking == null)
                {
                    // If we don't have a ranking for the exact score, then we will at least fill in with the closest match
                    ranking = Luminus.Instance.LeaderboardsMgr.GetClosestRankingOrNull(leaderboard, _score);
                }
                return GetMinigameScorePercentile(ranking, leaderboard);
            }
    		public PercentileInfo GetMinigameScorePercentile(string _gameID)
    		{
                string leaderboard = ZENLALIASocialUtils.GetMinigameScoreLeaderboardID(_gameID);
                RankingInfo ranking = Luminus.Instance.LeaderboardsMgr.GetRanking(leaderboard);
                if (ranking != null && ranking.Score == 0)
                {
                    // A zero score counts as not qualified, so its rank is cleared.
                    ranking = new RankingInfo(ranking.LeaderboardID, ranking.Score, 0, ranking.TotalScores);
                }
                return GetMinigameScorePercentile(ranking, leaderboard);
    		}
    		
    		private PercentileInfo GetMinigameScorePercentile(RankingInfo _ranking, string _leaderboardID)
    		{
                if (_ranking != null)
                {
                    PercentileInfo pi = RankingToPercentile(_ranking, true);
                    Logger.Debug("<b>Calculating percentile for " + _leaderboardID + " --> rank=" + _ranking.Rank + "/" + _ranking.TotalScores + " --> <color=#bb0000>percentile=" + pi.Value + "</color></b>");
                    return pi;
                }
                else
                {
                    // The placeholder is named with the leaderboard ID, not the game ID.
                    return PercentileInfo.GetUnknownOffline(_leaderboardID);
                }
    		}
    		
    		private PercentileInfo RankingToPercentile(RankingInfo _ranking, bool _live)
    		{
                return new PercentileInfo(_ranking.LeaderboardID, CalculatePercentile(_ranking), _live);
    		}
    		
            private float CalculatePercentile(RankingInfo _ranking)
            {
                // No scores, and a cleared or invalid rank, both give 0, the same value as the
                // offline placeholder.
                if (_ranking.TotalScores == 0)
                {
                    return 0;
                }
                if (_ranking.Rank < 1)
                {
                    return 0;
                }
                // Worked example: 200 scores and rank 1 give 100*199/200 = 99.5; rank 200 gives 0,
                // raised to 1 below, so a ranked player never shows under 1. The product is
                // computed in int before the float division.
                float percentile = 100 * (_ranking.TotalScores - _ranking.Rank) / (float)_ranking.TotalScores;
                if (percentile < 1)
                {
                    percentile = 1;
                }
                return percentile;
            }

    	}
    }
}
