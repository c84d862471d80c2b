using System.Collections.Generic;

namespace ValleRia.Crashes {

/// <summary>
/// An interface that describes a crash history provider.
/// </summary>

public interface ICrashHistory {

	/// <summary>
	/// Stores a crash.
	/// </summary>
	/// <param name="_info"></param>
	/// <returns></returns>
	void AddCrash (CrashInfo _info);

	/// <summary>
	/// Returns the list of stored crashes.
	/// </summary>
	IList<CrashInfo> History { get; }

	/// <summary>
	/// Checks whether the app crashed in the given session ID or on the given version.
	/// </summary>
	bool DidAppCrashOnSession (int _sessionID);

	bool DidAppCrashOnVersion (string _version);

	/// <summary>
	/// Clears the crash history.
	/// </summary>
	void Clear ();
}

} // ValleRia.Crashes
