using Brimenex.Events;
using ValleRia.Events;
using ValleRia.StlAbstraction;

namespace Brimenex.ConnectionMode
{
	///<summary>
	/// Implements the AbstractConnectionMode interface, serving as the respected root of LUM's connection mode type.
	/// Only notifies that ConnecitonMode has been changed, does not have any criteria on WHEN it should change mode to what.
	/// The CompositeConnectionMode takes over from here to determine the resulting mode and ConnectionMode notifications.
	///</summary>
	public class BaseConnectionMode : AbstractConnectionMode, IEventReceiver
	{
		AbstractConnectionMode.Mode m_mode;
		protected IEventDispatcher m_eventDispatcher;

		public BaseConnectionMode(IEventDispatcher _eventDispatcher, AbstractConnectionMode.Mode _mode)
		{
			m_eventDispatcher = _eventDispatcher;
			m_eventDispatcher.AddListener(this);
			m_mode = _mode;
		}

		public sealed override AbstractConnectionMode.Mode ConnectionMode
		{
			get
			{
				return m_mode;
			}
			protected set
			{
				// The previous mode is captured so that events fire only on a real change; setting
				// the same mode again does nothing.
				AbstractConnectionMode.Mode _mode = m_mode;
				m_mode = value;
				if (m_mode == Mode.Online && _mode == Mode.Offline)
				{
					this.OnSwitchToOnline();
				}
				else if (m_mode == Mode.Offline && _mode == Mode.Online)
				{
					OnSwitchToOffline();
				}
			}
		}

		protected virtual void OnSwitchToOnline()
		{
			m_eventDispatcher.DispatchEvent(new ConnectionModeChanged(this));
		}

		protected virtual void OnSwitchToOffline()
		{
			m_eventDispatcher.DispatchEvent(new ConnectionModeChanged(this));
		}

		public virtual void notify(Event _ev)
		{
		}
		
	}
}
