using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Logger that contains other loggers and writes into all simultaneously.
    /// </summary>
    public class CompositeLogger : AbstractLogger
    {
        /// <summary>
        /// All registered loggers.
        /// </summary>
        private IList<ILogger> m_loggers;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_loggers">Defines the loggers that are supposed to be contained in the composite logger.</param>
        public CompositeLogger(IList<ILogger> _loggers)
        {
            // The caller's list is kept, not copied, so adding to it later also adds receivers.
            m_loggers = _loggers;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_loggers">Defines the loggers that are supposed to be contained in the composite logger.</param>
        public CompositeLogger(params ILogger[] _loggers)
            : this(_loggers.ToList())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CompositeLogger()
            : this(new List<ILogger>())
        {
        }

        /// <summary>
        /// Passes the log message, level and context to all registered loggers.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // Called in list order; an exception from one logger stops delivery to the ones after
            // it.
            foreach (ILogger logger in m_loggers)
            {
                logger.Log(_level, _message, _context);
            }
        }
    }
}
