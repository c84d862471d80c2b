/*
 * Log severities declared in rising order, so their implicit values run from Debug (0) up to
 * Emergency (7).
 */
namespace ValleRia.Logging {

	public enum LogLevel {
		Debug,
		Info,
		Notice,
		Warning,
		Error,
		Critical,
		Alert,
		Emergency
	}

}	// ValleRia.Logging
