/*
 * Plain mutable record of one crash: session ID, app version, time, message and stack trace.
 * CrashHistory.Serialize writes it and Unserialize reads it back.
 */
using System;

namespace ValleRia.Crashes
{
    public class CrashInfo
    {
        public int SessionID;
        public string Version;
        public DateTime Date;
        public string Message;
        public string Stacktrace;

        public CrashInfo(int _sessionID, string _version, DateTime _date, string _msg, string _stacktrace)
        {
            SessionID = _sessionID;
            Version = _version;
            Date = _date;
            Message = _msg;
            Stacktrace = _stacktrace;
        }
    }
}
