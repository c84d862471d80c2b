namespace ValleRia.Events {

/// <summary>
/// Receiver that calls back with the events of class E (and, when a type name is given, only those
/// of that type name); other events pass it by.
/// </summary>
public class EventReceiver<E> : IEventReceiver where E : Event {

	private EventReceiverCallback<E> m_callback;
	private string m_eventType;

	public EventReceiver(EventReceiverCallback<E> _callback) : this(_callback, string.Empty) {
	}

	public EventReceiver(EventReceiverCallback<E> _callback, string _eventType) {
		m_callback = _callback;
		m_eventType = _eventType ?? string.Empty;
	}

	public void notify(Event _event) {
		E ev = _event as E;
		if (ev != null && (m_eventType == string.Empty || ev.type == m_eventType)) {
			m_callback.Invoke(ev);
		}
	}

	/// <summary>
	/// Registers on _dispatcher a receiver that calls _cb for the first event of class E that
	/// passes _pred, and then removes itself.
	/// </summary>
	public static EventReceiver<E> ListenOnce(IEventDispatcher _dispatcher, EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _pred) {
		return DispatchHelper<E>.ListenOnce(_dispatcher, _cb, _pred);
	}

	public static EventReceiver<E> ListenOnce(IEventDispatcher _dispatcher, EventReceiverCallback<E> _cb) {
		return DispatchHelper<E>.ListenOnce(_dispatcher, _cb);
	}

	public override string ToString() {
		return string.Format("[EventReceiver<{0}>: type={1}]", typeof(E).Name, m_eventType);
	}
}

}	// ValleRia.Events
