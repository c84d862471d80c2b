namespace ValleRia.Application {

/// <summary>
/// Provides the ID of the current session.
/// </summary>

public interface ISessionIDProvider {
	/// <summary>
	/// Returns the session ID as an int.
	/// </summary>
	int GetSessionID ();
}

} // ValleRia.Application
