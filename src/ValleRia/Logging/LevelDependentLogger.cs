using System;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Logger that distributes incoming messages to different loggers based on their log level.
    /// </summary>
    public class LevelDependentLogger : AbstractLogger
    {
        /// <summary>
        /// The different policies which can be applied by the <code>LevelDependentLogger</code>.
        /// </summary>
        public enum LogPolicy
        {
            StopAtFirstAvailable,
            UseAllCompatible
        }

        /// <summary>
        /// The loggers the messages are forwarded to.
        /// </summary>
        private ILogger[] m_loggers;

        /// <summary>
        /// The policy that specifies how the logging occurs.
        /// </summary>
        private LogPolicy m_policy;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_loggers">The specified <code>ILoggers</code> indexed by their log level.</param>
        /// <param name="_policy">
        /// <para>The message forwarding policy. </para>
        /// <para>Default is <code>StopAtFirstAvailable</code>. This leads to forwarding to the first logger compatible to the entry log level.</para>
        /// </param>
        public LevelDependentLogger(IDictionary<LogLevel, ILogger> _loggers, LogPolicy _policy = LogPolicy.StopAtFirstAvailable)
        {
            m_policy = _policy;

            // Assumes LogLevel values run from 0 without gaps, because they are used directly as
            // array indexes.
            Array levels = Enum.GetValues(typeof(LogLevel));
            m_loggers = new ILogger[levels.Length];

            for (int i = 0; i < m_loggers.Length; i++)
            {
                m_loggers[i] = null;
            }

            foreach (KeyValuePair<LogLevel, ILogger> entry in _loggers)
            {
                // An entry whose level lies outside that range throws IndexOutOfRangeException; a
                // repeated key cannot occur in a dictionary.
                m_loggers[(int)entry.Key] = entry.Value;
            }
        }

        /// <summary>
        /// Stores a <code>string</code> which is supposed to be printed out.
        /// </summary>
        /// <param name="_level">The given <code>string</code>.</param>
        /// <param name="_message">The log massage.</param>
        /// <param name="_context">The log context.</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // Walks from the message's level down to index 0, so a message falls back to loggers
            // registered at lower values.
            for (int i = (int)_level; i >= 0; i--)
            {
                ILogger logger = m_loggers[i];

                if (logger != null)
                {
                    // The original level is passed on even when a logger registered at a lower
                    // level handles it.
                    logger.Log(_level, _message, _context);

                    if (m_policy == LogPolicy.StopAtFirstAvailable)
                    {
                        // With StopAtFirstAvailable only the nearest registered logger receives
                        // the message; UseAllCompatible goes on down to 0.
                        break;
                    }
                }
            }
        }
    }
}
