using System.Collections.Generic;

namespace ValleRia.Tick
{
	/// <summary>
	/// Keeps the tick listeners and sends each tick to them; subclasses decide when ticks happen.
	/// Listeners may be added and removed from any thread and from inside a tick.
	/// </summary>
	public abstract class AbstractTickAgent : ITickAgent
	{
		private List<ITickListener> m_listeners;
		private List<ITickListener> m_onceListeners;

		public AbstractTickAgent()
		{
			m_listeners = new List<ITickListener>();
			m_onceListeners = new List<ITickListener>();
		}

		public void AddListener(ITickListener _listener)
		{
			lock(m_listeners)
			{
				if(!m_listeners.Contains(_listener))
					m_listeners.Add(_listener);
			}
		}

		public void AddListenerOnce(ITickListener _listener)
		{
			lock(m_listeners)
			{
				if(!m_listeners.Contains(_listener))
					m_listeners.Add(_listener);
				if(!m_onceListeners.Contains(_listener))
					m_onceListeners.Add(_listener);
			}
		}

		public void RemoveListener(ITickListener _listener)
		{
			lock(m_listeners)
			{
				m_listeners.Remove(_listener);
				m_onceListeners.Remove(_listener);
			}
		}

		public bool HasListener(ITickListener _listener)
		{
			lock(m_listeners)
			{
				return m_listeners.Contains(_listener);
			}
		}

		public abstract void Start();
		public abstract void Stop();

		/// <summary>
		/// Ticks the listeners present when the tick starts; one removed during the tick by an
		/// earlier listener is skipped, one added during it waits for the next tick.
		/// </summary>
		protected void SendTick(float _dt)
		{
			ITickListener[] listeners;
			lock(m_listeners)
			{
				listeners = m_listeners.ToArray();
			}

			foreach(ITickListener listener in listeners)
			{
				lock(m_listeners)
				{
					if(!m_listeners.Contains(listener))
						continue;
					if(m_onceListeners.Remove(listener))
						m_listeners.Remove(listener);
				}
				listener.Tick(_dt);
			}
		}
	}
}
