/*
 * Event that carries one AppStateChangeStatus under the ID "AppStateChange". Receivers such as the
 * focus-aware stopwatch compare the event type with EVENT_ID before casting it to read Status.
 */
using ValleRia.Events;

namespace ValleRia.Application.AppStateChange.Events
{
    public class AppStateUpdate : Event
    {
        public const string EVENT_ID = "AppStateChange";
        private AppStateChangeStatus m_status;

        public AppStateUpdate(AppStateChangeStatus _focusStatus) : base(EVENT_ID)
        {
            m_status = _focusStatus;
        }

        public AppStateChangeStatus Status
        {
            get { return m_status; }
        }

        public override string ToString()
        {
            return string.Format("[AppStateUpdate: Status={0}]", Status);
        }

    } // class AppStateUpdate

} // namespace ValleRia.Application.AppStateChange.Events
