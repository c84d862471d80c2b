namespace ValleRia.Events {

/// <summary>
/// Provides an interface for event dispatching.
/// </summary>
public interface IEventDispatcher {
	
	/// <summary>
	/// Adds an event listener with certain priority in the queue.
	/// </summary>
	/// <param name="_listener">the listener</param>
	/// <param name="_priority">the priority level</param>
	void AddListener(IEventReceiver _listener, int _priority);
	
	/// <summary>
	/// Adds an event listener that will be put at the tail of the list of listeners.
	/// </summary>
	/// <param name="_listener">the listener</param>
	void AddListener(IEventReceiver _listener);
		
	/// <summary>
	/// Removes an event listener.
	/// </summary>
	/// <param name="_listener">Receiver to be removed from the receiver list.</param>
	void RemoveListener(IEventReceiver _listener);
	
	
	/// <summary>
	/// Queries whether the listener passed as an argument is already present in the list of listeners.
	/// </summary>
	/// <param name="_listener">the potential listener</param>
	/// <returns>true if such a listener already exists, false otherwise</returns>
	bool HasListener (IEventReceiver _listener);
	
	/// <summary>
	/// Dispatches an event.
	/// </summary>
	/// <param name="_event">Event to be broadcasted.</param>
	void DispatchEvent(Event _event);
}

}	// ValleRia.Events
