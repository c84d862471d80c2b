/*
 * Asks a fixed chain of relay decision makers in order and returns the first non-null event, so
 * earlier makers win. An empty chain or no match gives null.
 */
using Brimenex.Core;
using System.Collections.Generic;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class CompositeRelayDecisionMaker
	{
		protected List<IRelayDecisionMaker> m_decisionMakers;

		public CompositeRelayDecisionMaker(List<IRelayDecisionMaker> _decisionMakers)
		{
			// The list is copied, so later changes to the caller's list do not alter the chain.
			m_decisionMakers = new List<IRelayDecisionMaker>(_decisionMakers);
		}
		
		public Event ShouldRelay(Event _ev)
		{
			foreach (var dm in m_decisionMakers)
			{
				var result = dm.ShouldRelay(_ev);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}
	}
}
