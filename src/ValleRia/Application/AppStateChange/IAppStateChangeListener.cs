namespace ValleRia.Application.AppStateChange {

/// <summary>
/// Implementors of this interface are notified when the app changes its state.
/// </summary>

public interface IAppStateChangeListener {
	/// <summary>
	/// Lifecycle hooks, each with a "will" call before the change and a "did" call after it.
	/// </summary>
	void HandleAppWillEnterBackground ();
	void HandleAppWillEnterForeground ();
	void HandleAppDidEnterBackground ();
	void HandleAppDidEnterForeground ();
	void HandleAppWillTerminate ();
}

} // ValleRia.Application.AppStateChange
