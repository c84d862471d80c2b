namespace ValleRia.Application.Expiration {

/// <summary>
/// Decides whether the app has expired.
/// </summary>

public interface IExpirationPolicy {
	/// <summary>
	/// Reports whether the app has expired.
	/// </summary>
	bool AppHasExpired { get; }
}

} // ValleRia.Application.Expiration
