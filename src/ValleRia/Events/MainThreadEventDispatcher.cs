using System.Collections.Generic;
using System.Threading;

using ValleRia.Core;
using ValleRia.Tick;

namespace ValleRia.Events {

/// <summary>
/// Dispatcher whose listeners are always called on the thread that created it (the main thread):
/// events dispatched there go out at once, events from other threads wait for the next tick.
/// </summary>
public class MainThreadEventDispatcher : EventDispatcher, ITickListener {

	private Thread m_mainThread;
	private List<Event> m_pendingEvents;

	public MainThreadEventDispatcher() : base() {
		m_mainThread = Thread.CurrentThread;
		m_pendingEvents = new List<Event>();
		if (SW.TickAgent != null) {
			SW.TickAgent.AddListener(this);
		}
	}

	public override void DispatchEvent(Event _event) {
		if (Thread.CurrentThread == m_mainThread) {
			base.DispatchEvent(_event);
		} else {
			lock (m_pendingEvents) {
				m_pendingEvents.Add(_event);
			}
		}
	}

	public void Tick(float _dt) {
		List<Event> events;
		lock (m_pendingEvents) {
			events = new List<Event>(m_pendingEvents);
			m_pendingEvents.Clear();
		}
		foreach (Event ev in events) {
			base.DispatchEvent(ev);
		}
	}
}

}	// ValleRia.Events
