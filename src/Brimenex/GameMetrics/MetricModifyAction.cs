/*
 * Ways a metric can be changed; INVALID_ACTION comes first, so it is the enum's default value.
 */
namespace Brimenex.GameMetrics {
	public enum MetricModifyAction {
		INVALID_ACTION,
		ADD,
		SUBTRACT,
		REPLACE,
		REPLACE_GT,
		REPLACE_LT,
		APPEND
	}
}
