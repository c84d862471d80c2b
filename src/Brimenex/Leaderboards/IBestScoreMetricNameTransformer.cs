/*
 * Contract mapping a leaderboard ID to the name of a metric.
 */
namespace Brimenex.Leaderboards {
	public interface IBestScoreMetricNameTransformer {
		string GetMetricName(string _leaderboardID);
	}
}
