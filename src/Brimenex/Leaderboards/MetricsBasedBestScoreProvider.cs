/*
 * Looks up a leaderboard's best score in two steps: the transformer maps the leaderboard ID to a
 * metric name, and that metric is then read from the metrics provider.
 */
using Brimenex.GameMetrics;


namespace Brimenex.Leaderboards
{
    public class MetricsBasedBestScoreProvider : IBestScoreProvider
    {
        IMetricsValueProvider m_metrics;
        IBestScoreMetricNameTransformer m_transformer;


        public MetricsBasedBestScoreProvider( IMetricsValueProvider _metrics, IBestScoreMetricNameTransformer _transformer )
        {
            m_metrics = _metrics;
            m_transformer = _transformer;
        }


        public float GetBestScore( string _leaderboardID )
        {
            // The metric is read as an int first, with 0 as its default, and that result becomes
            // the default for the float read. A score kept as an integer metric therefore still
            // comes back, converted to float.
            return m_metrics.GetMetric<float>( GetMetricID( _leaderboardID ),
                m_metrics.GetMetric<int>( GetMetricID( _leaderboardID ), 0 )
            );
        }


        string GetMetricID( string _leaderboardID )
        {
            return m_transformer.GetMetricName( _leaderboardID );
        }
    }
}
