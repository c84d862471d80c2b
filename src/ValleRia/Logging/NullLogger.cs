using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Logger that ignores all given messages.
    /// </summary>
    public class NullLogger : ILogger
    {
        /// <summary>
        /// The single shared instance.
        /// </summary>
        private static NullLogger m_instance;

        /// <summary>
        /// Constructor.
        /// </summary>
        private NullLogger()
        {
        }

        /// <summary>
        /// Returns the singleton of the instance.
        /// </summary>
        public static NullLogger Instance
        {
            get
            {
                // Lazy creation is not synchronized; concurrent first calls may build separate
                // instances, which is harmless because they carry no state.
                if (m_instance == null)
                {
                    m_instance = new NullLogger();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Emergency(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Alert(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Critical(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Error(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Warning(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Notice(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Info(string _message, IDictionary<string, object> _context = null)
        {
        }

        /// <summary>
        /// Interface to log with different importance levels.
        /// </summary>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Debug(string _message, IDictionary<string, object> _context = null)
        {
        }


        /// <summary>
        /// Interface to log with arbitrary importance levels.
        /// </summary>
        /// <param name="_level">The given message within the params.</param>
        /// <param name="_message">The given message within the params.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
        }
    }
}
