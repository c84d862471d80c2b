/*
 * Measures elapsed time only while the app is in the foreground. The stopwatch starts on
 * construction. The change helper's AppStateUpdate notifications stop it before the app goes to
 * the background and resume it when the app returns. Resuming continues the accumulated total
 * rather than resetting it, so ElapsedTime leaves out background periods. Destroy must be called
 * to stop timing and unsubscribe from the helper.
 */
using System;
using System.Diagnostics;
using ValleRia.Application.AppStateChange.Events;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Utils.Time;

namespace ValleRia.Application.AppStateChange
{
    public class AppFocusAwareStopwatch : IEventReceiver
    {
        private Stopwatch m_stopwatch;
        private AbstractAppStateChangeHelper m_changeHelper;
        private ITickAgent m_tickAgent;

        // Constructors

        public AppFocusAwareStopwatch(AbstractAppStateChangeHelper _changeHelper, ITickAgent _tickAgent = null)
        {
            m_stopwatch = new Stopwatch();
            m_changeHelper = _changeHelper;
            m_tickAgent = _tickAgent;

            m_changeHelper.AddListener(this);
            m_stopwatch.Start();
        }

        public void Destroy()
        {
            m_stopwatch.Stop();
            m_changeHelper.RemoveListener(this);
        }

        // Properties

        public TimeSpan ElapsedTime
        {
            get { return m_stopwatch.Elapsed; }
        }

        // Functions

        private void HandleStatusUpdate(AppStateChangeStatus _status)
        {
            // Other statuses are ignored. Stopwatch Start and Stop do nothing when it is already
            // in that state, so repeated notifications of the same status are harmless.
            switch(_status)
            {
                case AppStateChangeStatus.WillEnterBackground:
                    m_stopwatch.Stop();
                    break;
                case AppStateChangeStatus.DidEnterForeground:
                    m_stopwatch.Start();
                    break;
            }
        }

        public StopwatchWatcher GetNewWatcher()
        {
            // A watcher needs a tick agent, so without one passed to the constructor this throws
            // NullReferenceException.
            if(m_tickAgent == null)
            {
                throw new NullReferenceException("An ITickAgent instance is required in order to call AppFocusAwareStopwatch.GetNewWatcher()");
            }
            return new StopwatchWatcher(m_stopwatch, m_tickAgent);
        }

        // IEventReceiver

        public void notify(Event _event)
        {
            if(_event.type == AppStateUpdate.EVENT_ID)
            {
                // The cast relies on every event with this ID being an AppStateUpdate; any other
                // type gives null here.
                HandleStatusUpdate((_event as AppStateUpdate).Status);
            }
        }

    } // class AppFocusAwareStopwatch

} // ValleRia.Application.AppStateChange
