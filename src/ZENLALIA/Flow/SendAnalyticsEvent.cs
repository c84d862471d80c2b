using System.Collections.Generic;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Logs an analytics event, optionally with parameters.
	/// </summary>
	public class SendAnalyticsEvent : AbstractAction
	{
		private string m_eventID;
		private object m_params;

		/// <summary>
		/// Constructor for analytics calls with parameters.
		/// </summary>
		/// <param name="_id">The identifier.</param>
		/// <param name="_params">The event parameters. Can be null.</param>
		public SendAnalyticsEvent(string _id, object _params) 
		{
			m_eventID = _id;
			m_params = _params;
		}

		/// <summary>
		/// Syntax sugar constructor for analytics calls not involving parameters.
		/// </summary>
		/// <param name="_id">The identifier.</param>
		public SendAnalyticsEvent(string _id) : this(_id, null) {}
		
		/// <summary>
		/// Wraps a single key and value pair into a one-entry dictionary that is sent as the
		/// parameters.
		/// </summary>
		public SendAnalyticsEvent(string _id, string _key, string _value) : this(_id,  new Dictionary<string, string>{ {_key, _value } }) {}

		protected override void ExecuteNow()
		{
			// A null parameter object calls the overload that takes only the ID, not the one that
			// takes parameters.
			if (m_params == null)
			{
				ValleRia.Core.SW.Analytics.LogEvent(m_eventID);
			}
			else
			{
				ValleRia.Core.SW.Analytics.LogEvent(m_eventID, m_params);
			}
			Finish();
		}
	}
}
