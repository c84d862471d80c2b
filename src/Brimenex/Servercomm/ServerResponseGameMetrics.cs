/*
 * Pairs a response status with float, int and string metrics, and serializes them under the
 * "metrics" key of the base response's dictionary.
 */
using System.Collections.Generic;

using ValleRia.Serialization;

using Brimenex.GameMetrics;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseGameMetrics : ServerResponseBasic {
		private MetricsContainer m_metrics;

		/// <summary>
		/// Unpacks the container so the response stores a new container built from its three
		/// states, not the instance passed in.
		/// </summary>
		public ServerResponseGameMetrics(ServerResponseStatus _status, MetricsContainer _metrics) : 
				this(_status, _metrics.FloatMetrics, _metrics.IntMetrics, _metrics.StringMetrics) {
		}

		public ServerResponseGameMetrics(
			ServerResponseStatus _status,
			MetricsState<float> _floats,
			MetricsState<int> _ints,
			MetricsState<string> _strings
		) : base(_status) {
			m_metrics = new MetricsContainer (_floats, _ints, _strings);
		}

		public MetricsContainer Metrics {
			get {
				return m_metrics;
			}
		}

		public override SerializationData GetSerializationData ()
		{
			Dictionary<string, object> data = base.GetSerializationData().Data as Dictionary<string, object>;

			data.Add("metrics", m_metrics);

			return new SerializationData(data);
		}
	}
}
