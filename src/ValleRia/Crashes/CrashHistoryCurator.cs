/*
 * Records crashes reported by a crash detector and passes them on. It listens to the detector and
 * turns each UnhandledException event into a CrashInfo stamped with the current session, version
 * and time. It stores that record in the history, then re-dispatches the same event to its own
 * listeners. Queries and clearing are delegated unchanged to the wrapped history.
 */
using System.Collections.Generic;
using ValleRia.Application;
using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ValleRia.Crashes
{
    public class CrashHistoryCurator : EventDispatcher, ICrashHistoryMgr
    {
        private ICrashDetector m_detector;
        private ICrashHistory m_history;
        private CrashInfoCreator m_creator;

        public CrashHistoryCurator(ICrashDetector _detector, ICrashHistory _history, ISessionIDProvider _sessionProvider, IVersionProvider _versionProvider)
        {
            m_detector = _detector;
            m_history = _history;
            m_creator = new CrashInfoCreator(_sessionProvider, _versionProvider);

            m_detector.AddListener(this);
        }

        #region ICrashHistoryMgr mth

        public void AddCrash(CrashInfo _info)
        {
            m_history.AddCrash(_info);
        }

        public void Clear()
        {
            m_history.Clear();
        }

        #endregion

        #region ICrashHistory mth

        public IList<CrashInfo> History
        {
            get { return m_history.History; }
        }

        public bool DidAppCrashOnSession(int _sessionID)
        {
            return m_history.DidAppCrashOnSession(_sessionID);
        }

        public bool DidAppCrashOnVersion(string _version)
        {
            return m_history.DidAppCrashOnVersion(_version);
        }

        #endregion

        #region IEventReceiver mth

        public void notify(Event _event)
        {
            if(_event.type == UnhandledException.EVENT_ID)
            {
                UnhandledException exceptionEvent = (UnhandledException)_event;
                // The crash is stored before the event is forwarded, so listeners already see it
                // in History and DidAppCrashOnSession. Events of other types are ignored.
                m_history.AddCrash(m_creator.CreateInfo(exceptionEvent.Message, exceptionEvent.Stacktrace));
                DispatchEvent(_event);
            }
        }

        #endregion
    } // class CrashHistoryCurator

} // namespace ValleRia.Crashes
