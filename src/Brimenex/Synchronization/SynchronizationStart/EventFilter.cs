using System;
using ValleRia.Events;

namespace Brimenex.Synchronization.SynchronizationStart
{
	/// <summary>
	/// Starts a synchronization on any event that one of its predicates accepts.
	/// </summary>
	public class EventFilter : ISynchronizationStart
	{
		private Func<Event, bool>[] m_predicates;

		public EventFilter(params Func<Event, bool>[] _predicates)
		{
			m_predicates = _predicates;
		}

		public bool ShouldStartSynchronization(Event _event)
		{
			foreach (Func<Event, bool> predicate in m_predicates) {
				if (predicate(_event)) {
					return true;
				}
			}
			return false;
		}
	}
}
