using ValleRia.Events;

namespace ValleRia.PersistentStorage {

/// <summary>
/// A persistent storage that tells its listeners of each entry changed, after the change.
/// </summary>
public interface IBroadcastingPersistentStorage : IPersistentStorage, IEventDispatcher {
}

}	// ValleRia.PersistentStorage
