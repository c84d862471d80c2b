/*
 * Metric value kinds; INVALID_TYPE comes first, so it is the enum's default value.
 */
namespace Brimenex.GameMetrics {
	public enum MetricType {
		INVALID_TYPE,
		FLOAT,
		INT,
		STRING
	}
}
