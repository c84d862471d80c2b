namespace ValleRia.Network {

/// <summary>
/// Defines HTTP methods.
/// </summary>
public enum HTTPMethod {
	/// <summary>
	/// UNKNOWN is the first member, so a default value means no method.
	/// </summary>
	UNKNOWN,
	GET,
	POST,
	PUT,
	DELETE
}

} // ValleRia.Network
