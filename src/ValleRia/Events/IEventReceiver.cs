namespace ValleRia.Events {

/// <summary>
/// Defines an interface for event receiver.
/// </summary>
public interface IEventReceiver {
	
	/// <param name="_event">An Event object that describes the occurred event.</param>
	void notify(Event _event);
}

}	// ValleRia.Events
