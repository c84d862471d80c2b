/*
 * Event carrying a list of partial metric updates, either taken as given or flattened from a
 * metrics container.
 */
using System.Collections.Generic;
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.GameMetrics;

namespace Brimenex.Events
{
	public class GameMetricModifyBatch : Event
	{
		public const string EVENT_ID = "GameMetricModifyBatch";

		private IList<PartialMetricUpdateInfo> m_info;
		
		public GameMetricModifyBatch(IList<PartialMetricUpdateInfo> _info) : base(EVENT_ID)
		{
			// The caller's list is kept by reference, not copied.
			m_info = _info;	
		}
		
		public GameMetricModifyBatch(MetricsContainer _container) : base(EVENT_ID)
		{
			// Built in a fixed order: all int metrics, then float, then string. Each entry is
			// tagged with its type, so one container becomes one flat list.
			m_info = new List<PartialMetricUpdateInfo>();
			foreach (var pair in _container.IntMetrics.GetAllMetrics())
			{
				m_info.Add(new PartialMetricUpdateInfo(MetricType.INT, pair.Key, pair.Value));
			}
			foreach (var pair in _container.FloatMetrics.GetAllMetrics())
			{
				m_info.Add(new PartialMetricUpdateInfo(MetricType.FLOAT, pair.Key, pair.Value));
			}
			foreach (var pair in _container.StringMetrics.GetAllMetrics())
			{
				m_info.Add(new PartialMetricUpdateInfo(MetricType.STRING, pair.Key, pair.Value));
			}
		}
		
		public IList<PartialMetricUpdateInfo> UpdateInfo { get { return m_info; } }
	}
}
