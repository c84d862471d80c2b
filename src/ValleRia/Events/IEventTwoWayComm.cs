namespace ValleRia.Events {

/// <summary>
/// A party that both hears events (notify) and sends its own to its listeners.
/// </summary>
public interface IEventTwoWayComm : IEventDispatcher, IEventReceiver {
}

}	// ValleRia.Events
