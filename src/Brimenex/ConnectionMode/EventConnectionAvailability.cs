/*
 * Keeps a connection offline from the first matching event until a wait has passed. Until the
 * predicate accepts an event, each call records the time and returns true. After that, it returns
 * true only once the wait since that event is over, and OnSwitchToOnline rearms it. The default
 * predicate accepts any event of type E, because other types cast to null.
 */
using System;

using ValleRia.Events;

namespace Brimenex.ConnectionMode
{
	public class EventConnectionAvailability<E> : IConnectionAvailability where E : Event
	{
		private Func<E, bool> m_predicate;
		private TimeSpan m_allowAfter;
		private DateTime m_switchedAt;
		private bool m_haveEvent;

		public EventConnectionAvailability() : this(_ev => _ev != null)
		{
		}

		public EventConnectionAvailability(TimeSpan _allowAfter) : this(_ev => _ev != null, _allowAfter)
		{
		}

		public EventConnectionAvailability(Func<E, bool> _predicate) : this(_predicate, TimeSpan.MaxValue)
		{
		}

		public EventConnectionAvailability(Func<E, bool> _predicate, TimeSpan _allowAfter)
		{
			m_predicate = _predicate;
			m_allowAfter = _allowAfter;
			m_haveEvent = false;
		}

		public bool ShouldSwitchToOnline(Event _ev)
		{
			if(m_haveEvent)
			{
				return (DateTime.Now - m_switchedAt) > m_allowAfter;
			}
			m_haveEvent = m_predicate(_ev as E);
			m_switchedAt = DateTime.Now;
			return !m_haveEvent;
		}

		public void OnSwitchToOnline() { m_haveEvent = false; }
		public void OnSwitchToOffline() { }
	}

	/// <summary>
	/// Fixes E to Event so that any event can match.
	/// </summary>
	public class EventConnectionAvailability : EventConnectionAvailability<Event>
	{
		public EventConnectionAvailability() : base()
		{
		}

		public EventConnectionAvailability(TimeSpan _allowAfter) : base(_allowAfter)
		{
		}

		public EventConnectionAvailability(Func<Event, bool> _predicate) : base(_predicate)
		{
		}

		public EventConnectionAvailability(Func<Event, bool> _predicate, TimeSpan _allowAfter) : base(_predicate, _allowAfter)
		{
		}
	}
}
