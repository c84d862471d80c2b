using System.Collections.Generic;

namespace ValleRia.Logging {
/// <summary>
/// Provides an API for formatters that format context for logging.
/// </summary>

public interface IContextFormatter {

	/// <summary>
	/// Formats the passed context.
	/// </summary>
	/// <returns>The context string.</returns>
	/// <param name="_context">Context set.</param>
	string Format (IDictionary<string, object> _context);
}

}	// ValleRia.Logging
