using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Formats an entry to string.
    /// </summary>
    public class LineFormatter : IFormatter
    {
        /// <summary>
        /// The date format.
        /// </summary>
        private const string DateFormat = "dd MMM yyyy HH:mm:ss:fff UTC";

        /// <summary>
        /// The context formatter.
        /// </summary>
        private IContextFormatter m_contextFormatter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LineFormatter()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_contextFormatter">The context formatter.</param>
        public LineFormatter(IContextFormatter _contextFormatter)
        {
            // Null is allowed and means that context is never formatted.
            m_contextFormatter = _contextFormatter;
        }

        /// <summary>
        /// Formats a message with all of its components into a formatted line which can be logged.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">The context depending on the derivative loggers </param>
        /// <returns>Returns a formatted line that can be printed by <code>IAppender</code>.</returns>
        public string Format(LogLevel _level, string _message, IDictionary<string, object> _context)
        {
            StringBuilder line = new StringBuilder();
            // Local time is captured here and converted to UTC in AddDate.
            AddDate(line, DateTime.Now);
            line.Append(" ");

            AddLevel(line, _level);
            line.Append(" ");

            // Example line: "[05 Mar 2020 14:02:07:123 UTC] [Error] text".
            line.Append(_message);

            if (m_contextFormatter != null)
            {
                string contextProtocol = m_contextFormatter.Format(_context);

                // The " -- " separator is written only when the context produced text.
                if (contextProtocol != string.Empty)
                {
                    line.Append(" -- ");
                    line.Append(contextProtocol);
                }
            }

            return line.ToString();
        }

        /// <summary>
        /// Method that provides date protocols.
        /// </summary>
        /// <param name="_line">The currently formed log entry.</param>
        /// <param name="_date">The dat format to be extracted.</param>
        protected virtual void AddDate(StringBuilder _line, DateTime _date)
        {
            _line.Append("[");
            // The UTC suffix in DateFormat is literal text, so the value must be converted before
            // formatting, as this line does.
            _line.Append(_date.ToUniversalTime().ToString(DateFormat));
            _line.Append("]");
        }

        /// <summary>
        /// Method that provides log level protocols.
        /// </summary>
        /// <param name="_line">The currently formed log entry.</param>
        /// <param name="_level">The severtiy level that is supposed to be extracted.</param>
        protected virtual void AddLevel(StringBuilder _line, LogLevel _level)
        {
            _line.Append("[");
            _line.Append(_level.ToString());
            _line.Append("]");
        }
    }
}
