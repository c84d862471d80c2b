using System;

namespace ValleRia.Application {

/// <summary>
/// Provides the time the app has been running.
/// </summary>

public interface IAppDurationProvider {
	/// <summary>
	/// Cumulative time spans all sessions, while the session time covers only the current run.
	/// </summary>
	TimeSpan GetAppDurationCumulative ();
	TimeSpan GetAppDurationInSession ();
	TimeSpan GetTimeSinceLastLaunch ();
}

} // ValleRia.Application
