namespace Brimenex.Servercomm {

/// <summary>
/// Result of the command execution on the server.
/// </summary>
public enum ServerResponseStatus {
	/// <summary>
	/// First member, so a default or unset status reads as invalid rather than as a result.
	/// </summary>
	INVALID_STATUS,
	FAIL,
	OK,
	INVALID_REQUEST,
	INVALID_GAME_ID,
	INVALID_USER_ID,
	INVALID_DEVICE_ID,
	SERVER_ERROR,
	NOT_RESOLVED,
	/// <summary>
	/// Reported when the app drops to offline while it was in online mode.
	/// </summary>
	GO_OFFLINE, // while in online mode, the app go offline
	NO_CONNECTION,
	NOT_SUPPORTED_OFFLINE
}

}   // Brimenex.Servercomm
