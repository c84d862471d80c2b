/*
 * Produces a best-score metric name by handing the leaderboard ID to the supplied function and
 * returning its result unchanged.
 */
using System;
namespace Brimenex.Leaderboards
{
    public class SimpleMetricNameTransformer : IBestScoreMetricNameTransformer
    {
        private Func<string, string> m_transformer;

        public SimpleMetricNameTransformer(Func<string, string> _transformer)
        {
            m_transformer = _transformer;
        }

        public string GetMetricName(string _leaderboardID)
        {
            return m_transformer(_leaderboardID);
        }
    }
}
