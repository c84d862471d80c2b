using ValleRia.Events;

namespace ValleRia.Audience.Tracking
{
	/// <summary>
	/// A dispatcher that works through another one: listeners are added to and events dispatched on
	/// the dispatcher it decorates.
	/// </summary>
	public class EventDispatcherDecorator : IEventDispatcher
	{
		private IEventDispatcher m_dispatcher;

		public EventDispatcherDecorator(IEventDispatcher _dispatcher)
		{
			m_dispatcher = _dispatcher;
		}

		public void AddListener(IEventReceiver _listener, int _priority)
		{
			m_dispatcher.AddListener(_listener, _priority);
		}

		public void AddListener(IEventReceiver _listener)
		{
			m_dispatcher.AddListener(_listener);
		}

		public void RemoveListener(IEventReceiver _listener)
		{
			m_dispatcher.RemoveListener(_listener);
		}

		public bool HasListener(IEventReceiver _listener)
		{
			return m_dispatcher.HasListener(_listener);
		}

		public void DispatchEvent(Event _event)
		{
			m_dispatcher.DispatchEvent(_event);
		}
	}
}
