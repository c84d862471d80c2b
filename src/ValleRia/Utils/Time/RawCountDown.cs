namespace ValleRia.Utils.Time
{
    /// <summary>
    /// Countdown that subtracts each delta from its remaining time, either in seconds through Tick
    /// or as a TimeSpan through Update. Start and Stop only add or remove it as a listener of the
    /// tick agent, so IsRunning is whatever the agent reports. Reset restores the starting time and
    /// leaves registration unchanged.
    /// </summary>
    public class RawCountDown : ICountDown, ValleRia.Tick.ITickListener, IReadOnlyCountDown, IUpdatable
    {
        private System.TimeSpan m_startingTime;
        private System.TimeSpan m_timeToZero;
        private ValleRia.Tick.ITickAgent m_tickAgent;
        public RawCountDown(System.TimeSpan _time, ValleRia.Tick.ITickAgent _tickAgent)
        {
            // Negative spans are made positive, so a span of -5 s counts down from 5 s.
            m_timeToZero = _time.Duration();
            m_startingTime = _time.Duration();
            m_tickAgent = _tickAgent;
        }
        public void Start()
        {
            m_tickAgent.AddListener(this);
        }
        public void Stop()
        {
            m_tickAgent.RemoveListener(this);
        }
        public void Reset()
        {
            m_timeToZero = m_startingTime.Duration();
        }
        public void Restart()
        {
            Stop();
            Reset();
            Start();
        }
        public bool IsRunning { get { return m_tickAgent.HasListener(this); } }
        public System.TimeSpan StartingTime { get { return m_startingTime; } }
        /// <summary>
        /// With 10 s starting time and 3 s left, this gives 7 s.
        /// </summary>
        public System.TimeSpan ElapsedTime { get { return m_startingTime - m_timeToZero; } }
        public System.TimeSpan TimeToZero { get { return m_timeToZero; } }
        public System.TimeSpan AddTime(System.TimeSpan _time)
        {
            m_timeToZero += _time;
            return TimeToZero;
        }
        public System.TimeSpan RemoveTime(System.TimeSpan _time)
        {
            // There is no clamping: remaining time can go below zero and ElapsedTime can exceed
            // StartingTime.
            m_timeToZero -= _time;
            return TimeToZero;
        }
        public System.TimeSpan SetRemainingTime(System.TimeSpan _time)
        {
            m_timeToZero = _time;
            return TimeToZero;
        }
        public virtual void Update(System.TimeSpan _dt)
        {
            RemoveTime(_dt);
        }
        public void Tick(float _dt)
        {
            RemoveTime(System.TimeSpan.FromSeconds(_dt));
        }
    }
}
