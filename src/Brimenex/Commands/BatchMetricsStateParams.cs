/*
 * Gathers metric modification parameters into one batch. Entries are added singly, built from an
 * action, key and value, or appended as a list. ModificationData builds a new list from each entry
 * on every read. GetSerializationData hands the metric list itself to SerializationData. A
 * separate serialized string can be attached with SetSerializedMetrics and read back with
 * GetMetricsSerialized.
 */
using Brimenex.GameMetrics;
using ValleRia.Serialization;
using System.Collections.Generic;

namespace Brimenex.Commands
{
	public class BatchMetricsStateParams : AbstractCommandParams
	{
		class Serialized
		{
			public string serializedStr;

			public Serialized(string _str)
			{
				serializedStr = _str;
			}
		}

		readonly private List<MetricStateParams> m_metrics;
		private Serialized m_serialized;

		public BatchMetricsStateParams(): this(new List<MetricStateParams>())
		{
		}
		
		public BatchMetricsStateParams(List<MetricStateParams> _metrics)
		{
			// The list is kept by reference, not copied, so later changes made by the caller show
			// up in the batch.
			m_metrics = _metrics;
			m_serialized = null;
		}

		public List<MetricStateParams> Metrics
		{
			get
			{
				return m_metrics;
			}
		}

		public List<MetricModificationData> ModificationData
		{
			get
			{
				List<MetricModificationData> modData = new List<MetricModificationData>();
				foreach (MetricStateParams eventParams in this.Metrics)
				{
					modData.Add(eventParams.ModificationData);
				}
				return modData;
			}
		}


		public void Add(MetricStateParams _metric)
		{
			m_metrics.Add(_metric);
		}

		public void Add(MetricModifyAction _actionType, string _dataKey, string _dataValue)
		{
			this.Add(new MetricStateParams(_actionType, _dataKey, _dataValue));
		}

		public void Add(List<MetricStateParams> _metrics)
		{
			this.m_metrics.AddRange(_metrics);
		}

		public string GetMetricsSerialized()
		{
			// This returns an empty string until SetSerializedMetrics is called. Clear empties
			// only the metric list, so a stored string survives it.
			return this.IsSerialized() ? this.m_serialized.serializedStr : string.Empty;
		}

		public void SetSerializedMetrics(string _serializedStr)
		{
			this.m_serialized = new Serialized(_serializedStr);
		}
			
		public bool IsSerialized()
		{
			return this.m_serialized != null;
		}

		public void Clear()
		{
			this.m_metrics.Clear();
		}

		public override SerializationData GetSerializationData()
		{
			return new SerializationData(this.m_metrics);
		}

	}
}
