namespace ValleRia.CloudStorage {

/// <summary>
/// Provides access to the cloud storage.
/// </summary>

public interface ICloudStorageFactory {
	/// <summary>
	/// Returns the cloud storage instance.
	/// </summary>
	ICloudStorage GetStorage ();
}

} // ValleRia.CloudStorage
