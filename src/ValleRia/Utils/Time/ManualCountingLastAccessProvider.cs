/*
 * Reports a last-access time that starts at a given instant and advances by the deltas passed to a
 * repeating interval callback, rather than by reading the clock. Constructing or resetting it
 * zeros the elapsed count and restarts the interval. The delay defaults to one second; it sets how
 * often the count is updated, while each update adds the delta it receives.
 */
namespace ValleRia.Utils.Time
{
    public class ManualCountingLastAccessProvider : ILastAccessProvider
    {
        private System.DateTime m_initialTime;
        private System.TimeSpan m_delay;
        private ValleRia.Tick.TickReceiver m_interval;
        private float m_elapsedSeconds;
        public ManualCountingLastAccessProvider(System.DateTime _initialTime)
            : this(_initialTime, System.TimeSpan.FromSeconds(1f)) { }
        public ManualCountingLastAccessProvider(System.DateTime _initialTime, System.TimeSpan _delay)
        {
            Reset(_initialTime, _delay);
        }
        public void Start()
        {
            // Stops any earlier interval first, so repeated Start calls do not add time twice.
            Stop();
            m_interval = ValleRia.Tick.TickHelper.SetInterval(m_delay, new System.Action<float>(UpdateElapsed));
        }
        public void Stop()
        {
            ValleRia.Tick.TickHelper.RemoveReceiver(m_interval);
        }
        public void Reset(System.DateTime _initialTime)
        {
            // Keeps the current delay while replacing the starting instant.
            Reset(_initialTime, m_delay);
        }
        public void Reset(System.DateTime _initialTime, System.TimeSpan _delay)
        {
            m_initialTime = _initialTime;
            m_delay = _delay;
            m_elapsedSeconds = 0f;
            Start();
        }
        public System.DateTime LastAccessUTC { get { return m_initialTime + System.TimeSpan.FromSeconds(m_elapsedSeconds); } }
        private void UpdateElapsed(float _dt)
        {
            m_elapsedSeconds += _dt;
        }
        public override string ToString()
        {
            return string.Format("[ManualCountingLastAccessProvider: InitialDate={0}, Elapsed={1}]",
                m_initialTime,
                System.TimeSpan.FromSeconds(m_elapsedSeconds));
        }
    }
}
