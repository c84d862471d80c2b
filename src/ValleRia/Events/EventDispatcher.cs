using System;
using System.Collections.Generic;
using System.Reflection;

namespace ValleRia.Events {

/// <summary>
/// Keeps a list of listeners ordered by priority (greater first, equal priorities in the order they
/// were added) and hands every dispatched event to each of them until one stops its propagation.
/// As a receiver, a dispatcher hands what it hears to the public notify(Event) of its own class, if
/// that class declares one; otherwise it ignores it.
/// </summary>
public class EventDispatcher : IEventDispatcher, IEventReceiver {

	private class ListenerEntry {
		public IEventReceiver Listener;
		public int Priority;
	}

	private List<ListenerEntry> m_listeners;
	private EventReceiverCallback<Event> m_notify;

	private static Dictionary<Type, MethodInfo> s_notifyByType = new Dictionary<Type, MethodInfo>();

	public EventDispatcher() {
		m_listeners = new List<ListenerEntry>();
	}

	public void AddListener(IEventReceiver _listener, int _priority) {
		lock (m_listeners) {
			// A listener already present is moved to its new priority instead of being added twice.
			RemoveEntry(_listener);
			ListenerEntry entry = new ListenerEntry();
			entry.Listener = _listener;
			entry.Priority = _priority;
			int index = 0;
			while (index < m_listeners.Count && m_listeners[index].Priority >= _priority) {
				++index;
			}
			m_listeners.Insert(index, entry);
		}
	}

	public void AddListener(IEventReceiver _listener) {
		AddListener(_listener, 0);
	}

	public void RemoveListener(IEventReceiver _listener) {
		lock (m_listeners) {
			RemoveEntry(_listener);
		}
	}

	public bool HasListener(IEventReceiver _listener) {
		lock (m_listeners) {
			return IndexOf(_listener) >= 0;
		}
	}

	/// <summary>
	/// Whether the listener is present with the given priority.
	/// </summary>
	public bool HasListener(IEventReceiver _listener, int _priority) {
		lock (m_listeners) {
			int index = IndexOf(_listener);
			return index >= 0 && m_listeners[index].Priority == _priority;
		}
	}

	/// <summary>
	/// Notifies the listeners present when the dispatch starts; one removed by an earlier listener
	/// during the dispatch is skipped.
	/// </summary>
	public virtual void DispatchEvent(Event _event) {
		ListenerEntry[] listeners;
		lock (m_listeners) {
			listeners = m_listeners.ToArray();
		}

		foreach (ListenerEntry entry in listeners) {
			if (!_event.canPropagate()) {
				break;
			}
			bool present;
			lock (m_listeners) {
				present = m_listeners.Contains(entry);
			}
			if (present) {
				entry.Listener.notify(_event);
			}
		}
	}

	void IEventReceiver.notify(Event _event) {
		if (m_notify == null) {
			MethodInfo method = GetNotifyMethod(GetType());
			if (method == null) {
				m_notify = delegate(Event _ev) {};
			} else {
				m_notify = (EventReceiverCallback<Event>)Delegate.CreateDelegate(typeof(EventReceiverCallback<Event>), this, method);
			}
		}
		m_notify.Invoke(_event);
	}

	private static MethodInfo GetNotifyMethod(Type _type) {
		lock (s_notifyByType) {
			MethodInfo method;
			if (!s_notifyByType.TryGetValue(_type, out method)) {
				method = _type.GetMethod("notify", BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(Event) }, null);
				s_notifyByType[_type] = method;
			}
			return method;
		}
	}

	private int IndexOf(IEventReceiver _listener) {
		for (int i = 0; i < m_listeners.Count; ++i) {
			if (m_listeners[i].Listener == _listener) {
				return i;
			}
		}
		return -1;
	}

	private void RemoveEntry(IEventReceiver _listener) {
		int index = IndexOf(_listener);
		if (index >= 0) {
			m_listeners.RemoveAt(index);
		}
	}
}

}	// ValleRia.Events
