/*
 * Singleton that forwards every metric query to the game metrics manager of the global Luminus
 * instance. It looks the manager up on each call instead of holding a reference.
 */
using Brimenex.Core;

namespace Brimenex.GameMetrics
{
	public class LazyMetricsProvider : IMetricsProvider, IMetricsValueProvider
	{
		private static LazyMetricsProvider instance = new LazyMetricsProvider();
		
		/// <summary>
		/// Private constructor; use Instance.
		/// </summary>
		private LazyMetricsProvider()
		{
		}
		
		public static LazyMetricsProvider Instance { get { return instance; } }
		
		public MetricsContainer Metrics { get { return Mgr.Metrics; } }

		public T GetMetric<T>(string _name, T _fallback)
		{
			return Mgr.GetMetric<T>(_name, _fallback);
		}

		public bool HasMetric<T>(string _name)
		{
			return Mgr.HasMetric<T>(_name);
		}
		
		private GameMetricsMgr Mgr { get { return Luminus.Instance.GameMetricsMgr; } }
	}
}
