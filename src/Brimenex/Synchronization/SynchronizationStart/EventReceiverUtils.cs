using System;
using ValleRia.Events;

namespace Brimenex.Synchronization.SynchronizationStart
{
	public static class EventReceiverUtils
	{
		/// <summary>
		/// Accepts every event of type E.
		/// </summary>
		public static Func<Event, bool> CreatePredicate<E>() where E : Event
		{
			return _ev => _ev is E;
		}

		/// <summary>
		/// Accepts the events of type E that _pred accepts.
		/// </summary>
		public static Func<Event, bool> CreatePredicate<E>(EventReceiverPredicate<E> _pred) where E : Event
		{
			return _ev => (_ev is E) && _pred(_ev as E);
		}
	}
}
