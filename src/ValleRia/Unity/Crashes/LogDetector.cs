/*
 * Crash detector that turns Unity log entries into UnhandledException events sent through the
 * inherited EventDispatcher.
 */
using System;
using UnityEngine;
using ValleRia.Events;
namespace ValleRia.Unity.Crashes
{
    public class LogDetector : EventDispatcher, ValleRia.Crashes.ICrashDetector
    {
        public LogDetector()
        {
            throw new NotSupportedException("LogDetector is not supported, as it is not complete yet.");

        }

        /// <summary>
        /// Only Assert and Exception entries are forwarded, carrying the log message and stack
        /// trace; every other log type is ignored.
        /// </summary>
        private void OnHandleLogCallback(string _condition, string _stackTrace, LogType _type)
        {
            if (_type == LogType.Assert || _type == LogType.Exception)
            {
                var ex = new System.Exception(_condition);
                DispatchEvent(new ValleRia.Crashes.UnhandledException(_condition, _stackTrace));
            }
        }
    }
}
