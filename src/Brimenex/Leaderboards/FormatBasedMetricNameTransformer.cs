/*
 * Builds a best-score metric name by putting the leaderboard ID in place of {0} in the format;
 * "best_{0}" with "weekly" gives "best_weekly".
 */
namespace Brimenex.Leaderboards
{
    public class FormatBasedMetricNameTransformer : IBestScoreMetricNameTransformer
    {
        private string m_format;

        public FormatBasedMetricNameTransformer(string _format)
        {
            m_format = _format;
        }

        public string GetMetricName(string _leaderboardID)
        {
            return string.Format(m_format, _leaderboardID);
        }
    }
}
