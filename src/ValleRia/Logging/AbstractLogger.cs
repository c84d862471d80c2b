using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Abstract class that offers helper methods for users.
    /// </summary>
    public abstract class AbstractLogger : ILogger
    {
        /// <summary>
        /// The lowest <code>LogLevel</code> that is permitted to be processed.
        /// </summary>
        private LogLevel m_lowestLevel;

        /// <summary>
        /// The virtual method that does the actual writing. Has to be implemented in derivative classes.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public abstract void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null);

        /// <summary>
        /// Constructor.
        /// </summary>
        protected AbstractLogger()
        {
        }

        /// <summary>
        /// Sets the lowest <code>LogLevel</code> which is permitted to be processed by the logger.
        /// </summary>
        /// <param name="_level">The given lower <code>LogLevel</code>.</param>
        public void SetLevel(LogLevel _level)
        {
            // Only the convenience methods below consult this level; a direct call to Log bypasses
            // it.
            m_lowestLevel = _level;
        }

        /// <summary>
        /// Checks if a <code>LogLevel</code> is going to be processed.
        /// </summary>
        /// <param name="_level">The given <code>LogLevel</code>.</param>
        /// <returns><code>true</code> if the log level is going to be processed.</returns>
        public bool LogPermitted(LogLevel _level)
        {
            // Compares enum ordinals, so a level passes when its numeric value is at or above the
            // threshold. Which names count as more severe depends on the order declared in
            // LogLevel.
            return (int)_level >= (int)m_lowestLevel;
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Emergency(string _message, IDictionary<string, object> _context = null)
        {
            // Each helper checks the threshold before calling Log, so filtered messages never
            // reach the derived logger or its formatting.
            if (LogPermitted(LogLevel.Emergency))
            {
                // Any nested loggers apply their own thresholds again when they receive the call.
                Log(LogLevel.Emergency, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Alert(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Alert))
            {
                Log(LogLevel.Alert, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Critical(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Critical))
            {
                Log(LogLevel.Critical, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Error(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Error))
            {
                Log(LogLevel.Error, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Warning(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Warning))
            {
                Log(LogLevel.Warning, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Notice(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Notice))
            {
                Log(LogLevel.Notice, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Info(string _message, IDictionary<string, object> _context = null)
        {
            if (LogPermitted(LogLevel.Info))
            {
                Log(LogLevel.Info, _message, _context);
            }
        }

        /// <summary>
        /// Logs with an arbitrary level if the <code>LogLevel</code> is permitted.
        /// </summary>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Debug(string _message, IDictionary<string, object> _context = null)
        {
            // With the default threshold (enum value zero), every level is permitted until
            // SetLevel is called.
            if (LogPermitted(LogLevel.Debug))
            {
                Log(LogLevel.Debug, _message, _context);
            }
        }
    }
}
