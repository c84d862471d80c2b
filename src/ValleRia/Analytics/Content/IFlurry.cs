using System.Collections.Generic;

namespace ValleRia.Analytics.Content {


/// <summary>
/// Mimics the original Flurry Unity Wrapper API.
/// </summary>

public interface IFlurry {

	/// <summary>
	/// Starts the session. Emulates the method that signals the beginning
	/// of the app lifespan when it starts.
	/// </summary>
	/// <param name="_apiKey">the Flurry API key</param>
	/// <param name="_logging">a flag whether the Flurry logging should be enabled</param>
	/// <param name="_crashReporting">a flag whether the Flurry crash reporting should be enabled</param>
	void StartSession(string _apiKey, bool _logging, bool _crashReporting);
	
	/// <summary>
	/// Sets the user ID for the current session.
	/// </summary>
	/// <value>The user I.D.</value>
	string UserId { set; }
	
	/// <summary>
	/// Sets the app version for the current 
	/// </summary>
	/// <value>The app version.</value>
	string Version { set; }
	
	
	/// <summary>
	/// Logs an event.
	/// </summary>
	/// <param name="_event">the ID of the event to log</param>
	void LogEvent(string _event);
	
	/// <summary>
	/// Logs an event with additional parameters.
	/// </summary>
	/// <param name="_event">the ID of the event to log</param>
	/// <param name="_params">the additional parameters to log</param>
	void LogEvent(string _event, IDictionary<string, string> _params);
}

} // ValleRia.Analytics.Content
