/*
 * Writes each metric both to an in-memory container and to the given persistent storage. Reads
 * check memory first and fall back to persistent storage when memory lacks the metric.
 */
namespace Brimenex.GameMetrics
{
	public class MemoryDecoratingMetricsContainer : IMetricsValueStorage, IMetricsValueProvider
	{
		private MetricsContainer m_memoryStorage;
		private IMetricsValueStorage m_persistentStorage;

		public MemoryDecoratingMetricsContainer(IMetricsValueStorage _persistentStorage)
		{
			m_persistentStorage = _persistentStorage;
			m_memoryStorage = new MetricsContainer();
		}

		public void AddMetric (string _metricID, object _value, MetricType _type)
		{
			m_memoryStorage.AddMetric(_metricID, _value, _type);
			m_persistentStorage.AddMetric(_metricID, _value, _type);
		}

		public T GetMetric<T>(string _name, T _fallback)
		{
			if (m_memoryStorage.HasMetric<T>(_name))
			{
				// Memory wins for any metric written through this object; older values reach
				// callers only through the persistent fallback.
				return m_memoryStorage.GetMetric<T>(_name, _fallback);	
			}
			else
			{
				return m_persistentStorage.GetMetric<T>(_name, _fallback);
			}
		}

		public bool HasMetric<T>(string _name)
		{
			if (m_memoryStorage.HasMetric<T>(_name))
			{
				return true;
			}
			return m_persistentStorage.HasMetric<T>(_name);
		}
	}
}
