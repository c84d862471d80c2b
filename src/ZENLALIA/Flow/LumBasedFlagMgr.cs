/*
 * Stores per-user boolean flags as int metrics, 1 for true and 0 for false, in the
 * "luminus_instant_metrics" storage service, which is looked up again on every access.
 */
using Brimenex.GameMetrics;
using ValleRia;
using Application = ValleRia.Application;

namespace ZENLALIA.Flow
{
	public class LumBasedFlagMgr : IPerUserFlagMgr, IFlagMgr
	{
		private IMetricsValueStorage Metrics
		{
			get
			{
				return Application.ServicesByID.GetService<IMetricsValueStorage>("luminus_instant_metrics");
			}
		}

		public bool GetFlag(string _flagID)
		{
			// A null or empty id reads as false without touching storage.
			if (string.IsNullOrEmpty(_flagID))
			{
				return false;
			}
			return Metrics.GetMetric<int>(_flagID, 0) == 1;
		}

		public void SetFlagValue(string _flagID, bool _val)
		{
			// The write happens only when the value changes, so setting a flag to its current
			// value adds no metric.
			if (GetFlag(_flagID) != _val)
			{
				Metrics.AddMetric(_flagID, _val ? 1 : 0, MetricType.INT);
			}
		}

		public void SetFlagTrue(string _flagID)
		{
			SetFlagValue(_flagID, true);
		}
	}
}
