/*
 * Contract exposing a MetricsContainer through a read-only Metrics property.
 */
namespace Brimenex.GameMetrics {
	public interface IMetricsProvider {
		MetricsContainer Metrics { get; }
	}
}
