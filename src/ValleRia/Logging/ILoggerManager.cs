namespace ValleRia.Logging {


/// <summary>
/// Is the main entry point for logging. Provides an API for getting/setting loggers.
/// </summary>
public interface ILoggerManager {

	/// <summary>
	/// The indexer gets or sets a logger by name; Default is the one used when no name is given.
	/// </summary>
	ILogger Default	{ get; }
	
	ILogger this [string _logger] { get; set; }
}
	
}	// ValleRia.Logging
