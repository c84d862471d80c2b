/*
 * Passes an event through unchanged when its type is one of the names given at construction, and
 * returns null for any other type.
 */
using Brimenex.Core;
using Brimenex.Transactions;
using Brimenex.GameMetrics;
using Brimenex.Authentication;
using System.Collections.Generic;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class AsIsRelayDecisionMaker : IRelayDecisionMaker
	{
		private Dictionary<string, bool> m_events; 

		public AsIsRelayDecisionMaker(List<string> _events)
		{
			m_events = new Dictionary<string, bool>();
			foreach (string s in _events)
			{
				// Indexer assignment, so duplicate names in the list are harmless.
				m_events[s] = true;
			}
		}
		
		public Event ShouldRelay(Event _ev)
		{
			if (m_events.ContainsKey( _ev.type ))
			{
				return _ev;
			}
			return null;
		}
	}
}
