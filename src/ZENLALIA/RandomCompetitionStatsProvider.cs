/*
 * Returns a random percentile in [0, 100), marked live, for any game, ignoring the score.
 */
using System;
using Brimenex.Core;
using Brimenex.Leaderboards;


namespace ZENLALIA
{
	namespace Competition
	{
    	public class RandomCompetitionStatsProvider : ICompetitionStatsProvider
    	{
            public RandomCompetitionStatsProvider()
            {
            }
            
            public PercentileInfo GetMinigameScorePercentile(string _gameID, float _score)
            {
                return GetMinigameScorePercentile(_gameID);
            }
    		public PercentileInfo GetMinigameScorePercentile(string _gameID)
    		{
                // A new Random on each call; on runtimes that seed it from the system clock, calls
                // made close together can return the same value.
                Random rng = new Random();
                return new PercentileInfo(_gameID, (float)(rng.NextDouble() * 100), true);
    		}
    	}
    }
}
