namespace ValleRia.Application {

/// <summary>
/// Specifies the mode the app is built for.
/// </summary>

public enum devMode {
	/// <summary>
	/// The app is built either for development or for release.
	/// </summary>
	AppModeDev,
	AppModeRelease
}

} // ValleRia.Application
