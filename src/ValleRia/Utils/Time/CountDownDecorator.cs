/*
 * Forwards every ICountDown member to a wrapped countdown, so decorators can be stacked and
 * override only what they change. Start, Stop and Update are virtual hooks. The other controls and
 * the read-only properties pass straight through and return whatever the wrapped countdown
 * returns.
 */
using System;

namespace ValleRia.Utils.Time
{
    public class CountDownDecorator : ICountDown
    {
        private ICountDown m_decorated;
        private TimeSpan m_timeLimit;

        public CountDownDecorator(ICountDown _decorated)
        {
            m_decorated = _decorated;
        }

        #region ICountDown mth

        public virtual void Start()
        {
            m_decorated.Start();
        }

        public virtual void Stop()
        {
            m_decorated.Stop();
        }

        public void Reset()
        {
            m_decorated.Reset();
        }

        public void Restart()
        {
            m_decorated.Restart();
        }

        public TimeSpan AddTime(TimeSpan _time)
        {
            return m_decorated.AddTime(_time);
        }

        public TimeSpan RemoveTime(TimeSpan _time)
        {
            return m_decorated.RemoveTime(_time);
        }

        public TimeSpan SetRemainingTime(TimeSpan _time)
        {
            return m_decorated.SetRemainingTime(_time);
        }

        #endregion

        #region IReadOnlyCountDown mth

        public TimeSpan StartingTime
        {
            get { return m_decorated.StartingTime; }
        }

        public TimeSpan ElapsedTime
        {
            get { return m_decorated.ElapsedTime; }
        }

        public TimeSpan TimeToZero
        {
            get { return m_decorated.TimeToZero; }
        }

        public bool IsRunning
        {
            get { return m_decorated.IsRunning; }
        }

        #endregion

        #region IUpdatable mth

        /// <summary>
        /// Subclasses call this first to advance the wrapped countdown, then read TimeToZero to
        /// react to the new value, as AutoStopCountDown and BroadcastingCountDown do.
        /// </summary>
        public virtual void Update(TimeSpan _dt)
        {
            m_decorated.Update(_dt);
        }

        #endregion
    }
}
