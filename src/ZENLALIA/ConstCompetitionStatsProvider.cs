/*
 * Competition stats provider that answers every game with the percentile and live flag given to
 * its constructor; the score overload ignores the score and defers to the game-only overload.
 */
namespace ZENLALIA
{
	namespace Competition
	{
    	public class ConstCompetitionStatsProvider : ICompetitionStatsProvider
    	{
            private float m_percentileValue;
            private bool m_isLive;
            
    		public ConstCompetitionStatsProvider(float _percentile, bool _isLive)
    		{
                m_percentileValue = _percentile;
                m_isLive = _isLive;
    		}
    		
            public PercentileInfo GetMinigameScorePercentile(string _gameID, float _score)
            {
                return GetMinigameScorePercentile(_gameID);
            }
    		public PercentileInfo GetMinigameScorePercentile(string _gameID)
    		{
                return new PercentileInfo(_gameID, m_percentileValue, m_isLive);
    		}
    	}
    }
}
