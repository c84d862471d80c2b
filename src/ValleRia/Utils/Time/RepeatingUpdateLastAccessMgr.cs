/*
 * Wraps another last-access manager and refreshes its stored time at start and then on every
 * interval of the given delay. The reported time comes from the inner manager; this class only
 * triggers updates. The constructor starts the interval, and Start stops any earlier interval
 * before creating a new one.
 */
namespace ValleRia.Utils.Time
{
    public class RepeatingUpdateLastAccessMgr : IStorageBasedLastAccessMgr, ILastAccessProvider
    {
        private IStorageBasedLastAccessMgr m_internalMgr;
        private System.TimeSpan m_delay;
        private ValleRia.Tick.TickReceiver m_interval;
        public RepeatingUpdateLastAccessMgr(IStorageBasedLastAccessMgr _internalMgr, System.TimeSpan _delay)
        {
            m_internalMgr = _internalMgr;
            m_delay = _delay;
            Start();
        }
        public void Start()
        {
            Stop();
            UpdateLastAccessUTC();
            m_interval = ValleRia.Tick.TickHelper.SetInterval(m_delay, new System.Action<float>(UpdateLastAccess));
        }
        public void Stop()
        {
            ValleRia.Tick.TickHelper.RemoveReceiver(m_interval);
        }
        public void UpdateLastAccessUTC()
        {
            m_internalMgr.UpdateLastAccessUTC();
        }
        public System.DateTime LastAccessUTC { get { return m_internalMgr.LastAccessUTC; } }
        private void UpdateLastAccess(float _dt)
        {
            UpdateLastAccessUTC();
        }
    }
}
