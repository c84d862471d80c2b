using System.Collections.Generic;

namespace ValleRia.Logging {
	/// <summary>
	/// Mirrors the vanilla Logger method implementation.
	///
	/// This interface is so that we can provide different implementations of the 
	/// Logger class so that it can be more easily extended.
	/// </summary>
	public interface ILogger {
		
		#region Logger methods
		/// <summary>
		/// Logs Emergency request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Emergency(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Alert request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Alert(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Critical request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Critical(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Error request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Error(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Waring request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Warning(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Notice request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Notice(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs Infor request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Info(string _message, IDictionary<string, object> _context = null);
		
		/// <summary>
		/// Logs debud request.
		/// </summary>
		/// <param name="_message"> The message.</param>
		/// <param name="_details">Log details.</param>
		void Debug(string _message, IDictionary<string, object> _context = null);

		/// <summary>
		/// Logs a message with the specified level.
		/// </summary>
		/// <param name="_level">The log level.</param>
		/// <param name="_message">Message to log.</param>
		/// <param name="_context">Context to log the message in.</param>
		void Log (LogLevel _level, string _message, IDictionary<string, object> _context = null);
		#endregion
	}
		
}	// ValleRia.Logging
