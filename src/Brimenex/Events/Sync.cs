/*
 * Event reporting a sync phase (start, progress, failure or end) with completed and total counts,
 * from which it derives a progress fraction.
 */
using System;

namespace Brimenex.Events {
    public class Sync : ValleRia.Events.Event {

        public enum Type {
            Start,
            Progress,
            Failure,
            End
        }

        public const string EVENT_ID = "Sync";

        protected Type m_syncType;
        public Type SyncType { get { return m_syncType; } }
        protected int m_completed;
        protected int m_total;

        /// <summary>
        /// A zero total counts as finished, 1.0, instead of dividing by zero; otherwise 3 completed
        /// of 4 gives 0.75. The double cast keeps 3/4 from truncating to 0, and the result is not
        /// clamped.
        /// </summary>
        public double Progress { get {
                if (m_total == 0) {
                    return 1.0;
                }
                return m_completed / ((double)m_total);
            } }

        public int Completed { get { return m_completed; } }
        public int Total { get { return m_total; } }

        public override string ToString() {
            return string.Format("[Sync: SyncType={0}, Progress={1}, Completed={2}, Total={3}]", SyncType, Progress, Completed, Total);
        }

        public Sync(Type _type, int _completed, int _total) : base(EVENT_ID) {
            m_syncType = _type;
            m_completed = _completed;
            m_total = _total;
        }

    }
}
