/*
 * Holds the best-score provider and the ranking request optimizer passed to the constructor and
 * exposes them read-only, storing them as given, null included.
 */
namespace Brimenex.Leaderboards
{
    public class LeaderboardsConfig
    {
        private IBestScoreProvider m_bestScoreProvider;
        private IRankingRequestOptimizer m_optimizer;

        public LeaderboardsConfig(IBestScoreProvider _bestScoreProvider, IRankingRequestOptimizer _optimizer)
        {
            m_bestScoreProvider = _bestScoreProvider;
            m_optimizer = _optimizer;
        }

        public IBestScoreProvider BestScoreProvider { get { return m_bestScoreProvider; } }
        public IRankingRequestOptimizer RequestOptimizer { get { return m_optimizer; } }
    }
}
