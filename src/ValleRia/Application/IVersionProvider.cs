namespace ValleRia.Application {

/// <summary>
/// Provides the bundle version of the app.
/// </summary>

public interface IVersionProvider {
	/// <summary>
	/// Returns the bundle version as a string.
	/// </summary>
	string GetBundleVersion ();
}

} // ValleRia.Application
