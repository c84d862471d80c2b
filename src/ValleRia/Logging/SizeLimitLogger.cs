using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// When <code>_maxLength</code> is reached, a new entry will be created, and a warning will be logged.
    /// That means, soft limit means that the string size CAN be bigger than <code>_maxLength</code> variable,
    /// it means here only that large logs will be devided in several entries.
    /// </summary>
    public class SizeLimitLogger : AbstractLogger
    {
        /// <summary>
        /// The message that is going to be logged when a message has to be divided.
        /// </summary>
        private const string WARN_MSG = "The following log entry has a size of {0}, which exceeds the given size limit of {1} chars, and will be broken down into {2} entries in order to be displayed: ";

        /// <summary>
        /// The nested logger that receives the divided messages.
        /// </summary>
        private ILogger m_logger;

        /// <summary>
        /// Maximum size of the entry string.
        /// </summary>
        private int m_maxLength;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_logger">The logger that the strings will be passed to.</param>
        /// <param name="_maxLength">Maximum size of the entry string.</param>
        public SizeLimitLogger(ILogger _logger, int _maxLength)
        {
            m_logger = _logger;
            m_maxLength = _maxLength;
        }

        /// <summary>
        /// Stores the log entry values within the according variables and forwards it to the given logger.
        /// </summary>
        /// <description>
        /// If the length exceeds several entries will be created and a warning will be forwarded to the nested logger.
        /// </description>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            IList<string> devides = CheckDevideMessages(_message);

            if (devides.Count > 1)
            {
                // The notice comes first at Debug, followed by the pieces in order, all with the
                // same context.
                m_logger.Log(LogLevel.Debug, string.Format(WARN_MSG,
                    _message.Length,
                    m_maxLength,
                    devides.Count), _context);

                foreach (string newMsg in devides)
                {
                    // Each piece keeps the original level.
                    m_logger.Log(_level, newMsg, _context);
                }
            }
            else
            {
                // Original message
                m_logger.Log(_level, _message, _context);
            }
        }

        /// <summary>
        /// Screens the given message for <code>m_maxLength</code> overdraws.
        /// </summary>
        /// <param name="_message">The given to be checked message.</param>
        /// <returns>The devided message list if original message is too long.</returns>
        private IList<string> CheckDevideMessages(string _message)
        {
            //Reaches the string the limit?
            if (_message.Length > m_maxLength)
            {
                //Create new messages
                IList<string> msgs = new List<string>();
                int i = 0;

                // With a limit of 0 or less, i never advances and the loop does not end.
                while (i < _message.Length)
                {
                    // The last piece may be shorter: 25 characters with a limit of 10 give pieces
                    // of 10, 10 and 5.
                    int step = _message.Length - i;

                    if (step > m_maxLength)
                    {
                        step = m_maxLength;
                    }

                    msgs.Add(_message.Substring(i, step));
                    i += m_maxLength;
                }

                return msgs;
            }
            else
            {
                //No new messages
                return new List<string> { _message };
            }
        }
    }
}
