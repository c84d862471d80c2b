using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Broadcasts messages to all registered loggers.
    /// </summary>
    public class BroadcastLogger : AbstractLogger
    {
        /// <summary>
        /// Stores all registered loggers.
        /// </summary>
        private IEnumerable<ILogger> m_loggers;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_loggers">Specifies the logger that are supposed to be contained in the broadcasting logger.</param>
        public BroadcastLogger(IEnumerable<ILogger> _loggers)
        {
            // The sequence is held by reference, so later changes to the caller's collection
            // affect who receives messages.
            m_loggers = _loggers;
        }

        /// <summary>
        /// Sends a message to all registered loggers.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // The level is forwarded unchanged; each receiving logger decides on its own whether
            // to use it.
            foreach (ILogger logger in m_loggers)
            {
                logger.Log(_level, _message, _context);
            }
        }
    }
}
