using System.Collections.Generic;

namespace ValleRia.Logging {
/// <summary>
/// Describes an API for a formatter that formats log messages.
/// </summary>

public interface IFormatter {
	
	/// <summary>
	/// Formats the specified message.
	/// </summary>
	/// <param name="_level">Log level</param>
	/// <param name="_message">Log message.</param>
	/// <param name="_context">Context values associated with the logger call.</param>
	/// <remarks>
	/// The context argunment will be mostly not used.
	/// </remarks>
	string Format (LogLevel _level, string _message, IDictionary<string, object> _context);
}

}	// ValleRia.Logging
