using UnityEngine;
using System.Collections.Generic;

using ValleRia.Core;
using ValleRia.Tick;

namespace ValleRia.Logging
{
    /// <summary>
    /// Distributes log messages while the <code>TickAgent</code> is running.
    /// </summary>
    /// <description>
    /// <para>
    /// If an exception occurs within a thread other than the Unity main thread, the log message can't be
    /// properly output to the console or a log file. This logger caches these log messages and 
    /// forwards them on the main thread.
    /// </para>
    /// </description>
    public class MainThreadLogger : AbstractLogger, ITickListener
    {
        /// <summary>
        /// Stores the actual logger.
        /// </summary>
        private ILogger m_logger;

        /// <summary>
        /// The cached log messages.
        /// </summary>
        private List<LogMessage> m_logMessages;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_logger">The logger that receives the messages on the main thread.</param>
        public MainThreadLogger(ILogger _logger)
        {
            // Without a tick agent at construction time, Tick never runs and cached messages are
            // never forwarded.
            if (SW.TickAgent != null)
            {
                SW.TickAgent.AddListener(this);
            }

            m_logger = _logger;
            m_logMessages = new List<LogMessage>();
        }

        /// <summary>
        /// Caches incoming log messages until the next <code>Tick</code>.
        /// </summary>
        /// <param name="_level">The severity level of the given message.</param>
        /// <param name="_message">The message that is supposed to be logged.</param>
        /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
        public override void Log(LogLevel _level, string _message, IDictionary<string, object> _context = null)
        {
            LogMessage message = new LogMessage(_level, _message, _context);

            // Log may be called from worker threads; the list itself serves as the lock.
            lock (m_logMessages)
            {
                m_logMessages.Add(message);
            }
        }

        /// <summary>
        /// <para>Screens for log entries storages and sends log messages to the actual logger.</para>
        /// </summary>
        /// <param name="_dt">
        ///     <para>The time that has elapsedsince last call.</para>
        /// </param>
        public void Tick(float _dt)
        {
            List<LogMessage> messages = null;

            lock (m_logMessages)
            {
                // The messages are copied under the lock and forwarded outside it, so a slow
                // logger does not block callers logging from other threads.
                messages = new List<LogMessage>(m_logMessages);
                m_logMessages.Clear();
            }

            foreach (LogMessage message in messages)
            {
                // Delivered in arrival order, with the original level and context.
                m_logger.Log(message.Level, message.Message, message.Context);
            }
        }

        /// <summary>
        /// The log message class.
        /// </summary>
        
        private class LogMessage
        {
            /// <summary>
            /// The severity level of the given message.
            /// </summary>
            public readonly LogLevel Level;

            /// <summary>
            /// The message that is going to be logged.
            /// </summary>
            public readonly string Message;

            /// <summary>
            /// Optional context (in case that the derivative logger supports it).
            /// </summary>
            public readonly IDictionary<string, object> Context;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_level">The severity level of the given message.</param>
            /// <param name="_message">The message that is going to be logged.</param>
            /// <param name="_context">Optional context (in case that the derivative logger supports it).</param>
            public LogMessage(LogLevel _level, string _message, IDictionary<string, object> _context)
            {
                Level = _level;
                Message = _message;
                // The context is held by reference, so changes the caller makes before the next
                // tick show up in the forwarded message.
                Context = _context;
            }
        }        
    }
}
