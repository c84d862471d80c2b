/*
 * Extends metric lookup with adding a value by its ID and MetricType.
 */
namespace Brimenex.GameMetrics {
	public interface IMetricsValueStorage : IMetricsValueProvider {
		void AddMetric(string _metricID, object _value, MetricType _type);
	}
}
