/*
 * Countdown decorator that clamps at a floor. After each update, once the remaining time reaches
 * the limit, it stops the countdown and sets the remaining time to exactly the limit.
 */
using System;

namespace ValleRia.Utils.Time
{
    public class AutoStopCountDown : CountDownDecorator
    {
        private TimeSpan m_timeLimit;

        public AutoStopCountDown(RawCountDown _countdown) : this(_countdown, TimeSpan.Zero){}

        public AutoStopCountDown(RawCountDown _countdown, TimeSpan _limit) : base(_countdown)
        {
            m_timeLimit = _limit;
        }

        public override void Update(TimeSpan _dt)
        {
            base.Update(_dt);
            // For example, with limit 0, a remaining 0.3 s and a 0.5 s step give -0.2 s, which
            // stops the countdown and resets it to 0.
            if(TimeToZero <= m_timeLimit)
            {
                Stop();
                SetRemainingTime(m_timeLimit);
            }
        }
    } // class AutoStopCountDown

} // namespace ValleRia.Utils.Time
