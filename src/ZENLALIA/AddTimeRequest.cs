/*
 * Request carrying a time span that TimedGameOverPolicy adds to its countdown.
 */
using System;

namespace ZENLALIA
{
	public class AddTimeRequest : IPolicyRelatedRequest
	{
		private TimeSpan m_extraTime;

		public AddTimeRequest (TimeSpan _extraTime)
		{
			m_extraTime = _extraTime;
		}

		public TimeSpan ExrtaTime {
			get {
				return m_extraTime;
			}
		}
	}
}
