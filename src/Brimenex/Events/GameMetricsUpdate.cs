/*
 * Event carrying a whole metrics container. Its id is GameMetricsChange rather than the class
 * name, and listeners must match that id.
 */
using Brimenex.Core;
using Brimenex.GameMetrics;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class GameMetricsUpdate : Event
	{
		public const string EVENT_ID = "GameMetricsChange";

		private MetricsContainer m_metrics;

		public GameMetricsUpdate(MetricsContainer _metrics) : base(EVENT_ID)
		{
			m_metrics = _metrics;
		}
		
		public MetricsContainer Metrics { get { return m_metrics; } }
		
		public override string ToString()
		{
			return string.Format("[GameMetricsUpdate: Metrics={0}]", Metrics);
		}
	}
}
