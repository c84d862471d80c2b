using Brimenex.Core;
using Brimenex.Commands;
using System.Globalization;

namespace Brimenex.GameMetrics
{
	/// <summary>
	/// Metric storage that sends each write to the server as a command and reads through the
	/// metrics manager.
	/// </summary>
	public class AsyncMetricsStorage : IMetricsValueStorage, IMetricsValueProvider
	{
		public AsyncMetricsStorage()
		{
		}

		public void AddMetric (string _metricID, object _value, MetricType _type)
		{
			// Each write is a REPLACE with the value converted to text. It uses the global
			// Luminus instance.
			Luminus.Instance.ExecuteCommand(new BasicCommand("update_user_metric",
				new MetricStateParams(MetricModifyAction.REPLACE, _metricID, GetMetricValue(_value, _type))));
		}
		
		public T GetMetric<T>(string _name, T _fallback)
		{
			return Luminus.Instance.GameMetricsMgr.GetMetric<T>(_name, _fallback);
		}
		
		public bool HasMetric<T>(string _name)
		{
			return Luminus.Instance.GameMetricsMgr.HasMetric<T>(_name);
		}

		private string GetMetricValue(object _value, MetricType _type)
		{
			switch (_type)
			{
				// The cast unboxes, so the value must really be of that type. A boxed double under
				// FLOAT throws InvalidCastException.
				case MetricType.INT: return ((int)_value).ToString();
				// Four decimals in the invariant culture, for example 1.5 gives "1.5000".
				case MetricType.FLOAT: return ((float)_value).ToString("0.0000", CultureInfo.InvariantCulture);
				case MetricType.STRING: return (string)_value;
			}
			return string.Empty;
		}
	}
}
