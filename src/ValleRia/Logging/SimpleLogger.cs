using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Simple format-based logging.
    /// </summary>
    public class SimpleLogger : AbstractLogger
    {
        /// <summary>
        /// The <code>IAppender</code> within the logger.
        /// </summary>
        private IAppender m_appender;

        /// <summary>
        /// The <code>IFormatter</code> within the logger.
        /// </summary>
        private IFormatter m_formatter;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_appenderFactory">The given appender factory.</param>
        /// <param name="_formatter">the given formatter.</param>
        public SimpleLogger(IAppenderFactory _appenderFactory, IFormatter _formatter)
            : this(_appenderFactory.Appender, _formatter)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_appender">The given appender.</param>
        /// <param name="_formatter">the given formatter.</param>
        public SimpleLogger(IAppender _appender, IFormatter _formatter)
        {
            m_appender = _appender;
            m_formatter = _formatter;
        }

        /// <summary>
        /// Forwards the message values to the appender.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // Format runs before Append, so every message is fully formatted even when the
            // appender discards it.
            m_appender.Append(m_formatter.Format(_level, _message, _context), _level);
        }
    }
}
