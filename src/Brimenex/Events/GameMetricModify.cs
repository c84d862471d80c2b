/*
 * Event carrying a single partial metric update, held by reference and exposed through UpdateInfo.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.GameMetrics;

namespace Brimenex.Events
{
	public class GameMetricModify : Event
	{
		public const string EVENT_ID = "GameMetricModify";

		private PartialMetricUpdateInfo m_info;
		
		public GameMetricModify(PartialMetricUpdateInfo _data) : base(EVENT_ID)
		{
			m_info = _data;
		}
		
		public PartialMetricUpdateInfo UpdateInfo { get { return m_info; } }
	}
}
