namespace ValleRia.Logging {

/// <summary>
/// Describes an API for logging appenders.
/// </summary>

public interface IAppender {
	
	/// <summary>
	/// Performs the required logging operations for a certain type of loggers.
	/// </summary>
	/// <param name="_message"></param>
	/// <param name="_level"></param>
	void Append (string _message, LogLevel _level);
}
}	// ValleRia.Logging
