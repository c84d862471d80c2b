namespace ValleRia.Application {

/// <summary>
/// Provides the current, the last and the first version of the app.
/// </summary>

public interface IHistoricalVersionProvider {

	/// <summary>
	/// Gives the current version, the previous version and the first version of the app.
	/// </summary>
	string Version { get; }

	string LastVersion { get; }

	string FirstVersion { get; }
}

} // ValleRia.Application
