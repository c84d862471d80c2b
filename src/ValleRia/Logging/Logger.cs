using System;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Central logger that is linked to a specified logger.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// The instance which the calls are forwarded to.
        /// </summary>
        private static ILogger instance;

        /// <summary>
        /// Constructor.
        /// </summary>
        static Logger()
        {
            // The null logger stands in until SetLogger is called, so early calls never throw.
            instance = NullLogger.Instance;
        }

        /// <summary>
        /// Sets the logger for the <code>Logger</code> class in order to receive log forwards.
        /// </summary>
        /// <param name="_logger">The given logger.</param>
        public static void SetLogger(ILogger _logger)
        {
            if (_logger == null)
            {
                // Rejected so that the forwarding calls below never meet a null instance.
                throw new ArgumentNullException("_logger", "Setting a null logger instance is not allowed.");
            }
            else
            {
                // Not synchronized; a thread logging during the swap may still use the previous
                // instance.
                instance = _logger;
            }
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Emergency(string _message, IDictionary<string, object> _context = null)
        {
            instance.Emergency(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Alert(string _message, IDictionary<string, object> _context = null)
        {
            instance.Alert(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Critical(string _message, IDictionary<string, object> _context = null)
        {
            instance.Critical(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Error(string _message, IDictionary<string, object> _context = null)
        {
            instance.Error(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Warning(string _message, IDictionary<string, object> _context = null)
        {
            instance.Warning(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Notice(string _message, IDictionary<string, object> _context = null)
        {
            instance.Notice(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Info(string _message, IDictionary<string, object> _context = null)
        {
            instance.Info(_message, _context);
        }

        /// <summary>
        /// Logs with the according level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Debug(string _message, IDictionary<string, object> _context = null)
        {
            // Threshold filtering is left to the registered logger.
            instance.Debug(_message, _context);
        }

        /// <summary>
        /// Logs with an arbitrary level to the currently registered <code>ILogger</code>.
        /// </summary>
        /// <param name="_level">The given <code>LogLevel</code>.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public static void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // Log bypasses the level helpers, so an AbstractLogger's threshold is not checked
            // here.
            instance.Log(_level, _message, _context);
        }
    }
}
