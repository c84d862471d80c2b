/*
 * Typed metric lookup by name with a fallback given by the caller, plus a typed existence check.
 */
namespace Brimenex.GameMetrics {
	public interface IMetricsValueProvider {
		T GetMetric<T>(string _name, T _fallback);
		bool HasMetric<T>(string _name);
	}
}
