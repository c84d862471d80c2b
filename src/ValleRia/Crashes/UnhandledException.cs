/*
 * Event under the ID "UnhandledException" that carries a crash's message and stack trace as plain
 * strings. The Exception overload copies both from the exception, whose StackTrace is null if it
 * was never thrown.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Crashes
{
    public class UnhandledException : Event
    {
        public const string EVENT_ID = "UnhandledException";

        private string m_message;
        private string m_stacktrace;

        public UnhandledException(Exception _exception) : this(_exception.Message, _exception.StackTrace){}

        public UnhandledException(string _msg, string _stacktrace) : base(EVENT_ID)
        {
            m_message = _msg;
            m_stacktrace = _stacktrace;
        }

        public string Message
        {
            get { return m_message; }
        }

        public string Stacktrace
        {
            get { return m_stacktrace; }
        }
    }
}
