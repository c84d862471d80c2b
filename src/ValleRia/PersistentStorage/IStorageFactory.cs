namespace ValleRia.PersistentStorage {


/// <summary>
/// The low-level interface for the persistent storage subsystem. Provides access to 
/// the storage API client.
/// </summary>

public interface IStorageFactory {

	/// <summary>
	/// Gets the persistent storage object.
	/// </summary>
	/// <returns>The persistent storage.</returns>
	IPersistentStorage GetStorage ();
}

}
