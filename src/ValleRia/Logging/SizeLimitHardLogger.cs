using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// When <code>_maxLength</code> is reached, the string will be cropped, and a warning will be logged.
    /// That means, hard limit means that the string size CAN NOT be bigger than <code>_maxLength</code> variable.
    /// </summary>
    public class SizeLimitHardLogger : AbstractLogger
    {
        /// <summary>
        /// The message that is going to be logged when a message has to be cropped.
        /// </summary>
        private const string WARN_MSG = "The following log entry has a size of {0}, which exceeds the given size limit of {1} chars, and WILL BE CROPPED in order to be displayed: ";

        /// <summary>
        /// The nested logger that receives the crop messages.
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
        public SizeLimitHardLogger(ILogger _logger, int _maxLength)
        {
            m_logger = _logger;
            m_maxLength = _maxLength;
        }

        /// <summary>
        /// Stores the log entry values within the according variables and forwards it to the given logger.
        /// </summary>
        /// <description>
        /// If the length exceeds it will be cropped and a warning will be forwarded to the nested logger.
        /// </description>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            bool isCropped = false;
            // Throws on a null message, because Length is read.
            string msg = CheckCropMsg(_message, out isCropped);

            if (isCropped)
            {
                // The warning goes out first at Debug, ahead of the cropped entry, and reports the
                // original length.
                m_logger.Log(LogLevel.Debug, string.Format(WARN_MSG, _message.Length, m_maxLength), _context);
            }

            m_logger.Log(_level, msg, _context);
        }

        /// <summary>
        /// Screens the given message for <code>m_maxLength</code> overdraws.
        /// </summary>
        /// <param name="_message">The given to be checked message.</param>
        /// <param name="_cropped">Indicates if the message has been cropped.</param>
        /// <returns>Returns the original message if the it is shorter than <code>m_maxLength</code>. Otherwise returns cropped message.</returns>
        private string CheckCropMsg(string _message, out bool _cropped)
        {
            if (_message.Length > m_maxLength)
            {
                _cropped = true;
                // Example: a limit of 10 and a message of 25 characters keep only the first 10.
                return _message.Substring(0, m_maxLength);
            }

            _cropped = false;
            return _message;
        }
    }
}
