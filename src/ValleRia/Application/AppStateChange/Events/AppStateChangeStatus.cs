namespace ValleRia.Application.AppStateChange.Events {

/// <summary>
/// Specifies the state changes of the app.
/// </summary>

public enum AppStateChangeStatus {
	/// <summary>
	/// Enum form of the same lifecycle changes that IAppStateChangeListener handles.
	/// </summary>
	WillTerminate,
	WillEnterForeground,
	WillEnterBackground,
	DidEnterBackground,
	DidEnterForeground
}

} // ValleRia.Application.AppStateChange.Events
