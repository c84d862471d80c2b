using System;
using System.Text;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Extracts exceptions and published them as string.
    /// </summary>
    public class ExceptionContextFormatter : IContextFormatter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExceptionContextFormatter()
        {
        }

        /// <summary>
        /// Takes a <code>Dictionary</code> and returns a formatted <code>string</code> which contains all entries.
        /// </summary>
        /// <param name="_context">The given <code>Dictionary</code>.</param>
        /// <returns>A formatted <code>string</code> or empty string if no exception object.</returns>
        public string Format(IDictionary<string, object> _context)
        {
            //Check if the exception key is given
            if (_context == null || !_context.ContainsKey(AnalyticsLogger.EXCEPTION_KEY))
            {
                // The empty string signals that there is nothing to add; LineFormatter then omits
                // its separator.
                return string.Empty;
            }

            // Uses the same key as AnalyticsLogger, so one context serves both.
            Exception exception = _context[AnalyticsLogger.EXCEPTION_KEY] as Exception;
            if (exception == null)
            {
                return string.Empty;
            }

            //Build string that contains the exception messages
            StringBuilder exceptionMsg = new StringBuilder();
            // The exception's ToString and then a newline.
            exceptionMsg.Append(exception + "\n");
            // Appending a null inner exception adds nothing, so the result ends with the newline.
            exceptionMsg.Append(exception.InnerException);

            return exceptionMsg.ToString();
        }
    }
}
