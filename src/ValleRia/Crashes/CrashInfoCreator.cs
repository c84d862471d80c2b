/*
 * Builds CrashInfo records from a message and a stack trace. On each call it queries the session
 * and bundle-version providers and stamps the moment of the call in UTC.
 */
using System;
using ValleRia.Application;

namespace ValleRia.Crashes
{
    public class CrashInfoCreator
    {
        private ISessionIDProvider m_sessionProvider;
        private IVersionProvider m_versionProvider;

        public CrashInfoCreator(ISessionIDProvider _sessionProvider, IVersionProvider _versionProvider)
        {
            m_sessionProvider = _sessionProvider;
            m_versionProvider = _versionProvider;
        }

        public CrashInfo CreateInfo(string _msg, string _stacktrace)
        {
            return new CrashInfo(m_sessionProvider.GetSessionID(), m_versionProvider.GetBundleVersion(), DateTime.UtcNow, _msg, _stacktrace);
        }
    }

} // namespace ValleRia.Crashes
