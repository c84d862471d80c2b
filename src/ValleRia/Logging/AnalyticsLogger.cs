using System;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Logger which is able to send messages to an analytics service.
    /// </summary>
    public class AnalyticsLogger : AbstractLogger
    {
        /// <summary>
        /// <para>Key that is expecting an <code>Exception</code> object.</para>
        /// </summary>
        public const string EXCEPTION_KEY = "exception";

        /// <summary>
        /// <para>The service internal identifier of the event.</para>
        /// </summary>
        private string m_eventID;

        /// <summary>
        /// <para>The analytics logger.</para>
        /// </summary>
        private ValleRia.Analytics.IAnalyticsMgr m_analytics;

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="_eventID">
        ///     The service internal identifier of the event.
        /// </param>
        /// <param name="_analytics">
        ///     The analytic service.
        /// </param>
        public AnalyticsLogger(string _eventID, ValleRia.Analytics.IAnalyticsMgr _analytics)
        {
            m_eventID = _eventID;
            m_analytics = _analytics;
        }

        /// <summary>
        /// Sends a message to the analytics service, as an error if the context holds an exception.
        /// </summary>	
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            // Without a service every message is dropped silently rather than throwing.
            if (m_analytics == null)
            {
                return;
            }

            // A context without the exception key is sent as a plain event; the context itself is
            // not forwarded, only the level and message.
            if (_context == null || !_context.ContainsKey(EXCEPTION_KEY))
            {
                LogEvent(_level, _message, _context);
            }
            //The message provides exceptions
            else
            {
                // An entry of another type under the exception key falls back to a plain event
                // instead of failing the cast.
                Exception exception = _context[EXCEPTION_KEY] as Exception;

                if (exception == null)
                {
                    LogEvent(_level, _message, _context);
                }
                else
                {
                    // Errors take precedence: the level is not passed on when an exception is
                    // present.
                    LogError(_message, exception);
                }
            }
        }

        /// <summary>
        /// Logs a event without exceptions via analytics service.
        /// </summary>	
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        protected void LogEvent(LogLevel _level, string _message, IDictionary<string, object> _context)
        {
            var data = new Dictionary<string, string>();
            // The level travels as its enum name, so renaming a LogLevel member changes the data
            // the service receives.
            data["loglevel"] = _level.ToString();
            data["message"] = _message;

            try
            {
                // Failures from the service are swallowed so that logging can never throw into the
                // calling code.
                m_analytics.LogEvent(m_eventID, data);
            }
            catch (Exception)
            {
                //Analytics service could have missing internet connection or problems by receiving data
            }
        }

        /// <summary>
        /// Logs a error via analytics service.
        /// </summary>	     
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_exception">The exception that is supposed to be logged.</param>
        protected void LogError(string _message, Exception _exception)
        {
            try
            {
                // Swallowed for the same reason as in LogEvent.
                m_analytics.LogError(_message, _exception);
            }
            catch (Exception)
            {
                //Analytics service could have missing internet connection or problems by receiving data
            }
        }
    }
}
