using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Keeps named loggers and hands out a default logger for unknown names.
    /// </summary>
    public class LoggerManager : ILoggerManager
    {
        /// <summary>
        /// The named registered loggers.
        /// </summary>
        private Dictionary<string, ILogger> m_loggers;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoggerManager()
        {
            m_loggers = new Dictionary<string, ILogger>();
        }

        /// <summary>
        /// <para>Gets or sets a specific logger.</para>
        /// <para>Will return the default logger in case that no specific logger can be found.</para>
        /// </summary>
        /// <param name="_logger">The name of the logger.</param>
        public ILogger this[string _logger]
        {
            get
            {
                // An unknown name returns the shared null logger instead of throwing; a null name
                // throws from the dictionary.
                return m_loggers.ContainsKey(_logger) ? m_loggers[_logger] : Default;
            }

            set
            {
                // Setting an existing name replaces it, and assigning null is stored as given.
                m_loggers[_logger] = value;
            }
        }

        /// <summary>
        /// The default logger that is not doing anything.
        /// </summary>
        public ILogger Default
        {
            get { return NullLogger.Instance; }
        }
    }
}
