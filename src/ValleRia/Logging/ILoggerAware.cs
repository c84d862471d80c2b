namespace ValleRia.Logging {
	
/// <summary>
/// A marker interface for objects that require the ability to log.
/// </summary>

public interface ILoggerAware {

	/// <summary>
	/// Gets or sets the logger
	/// </summary>
	ILogger Logger { set; }
}

}	// ValleRia.Logging
