using System;
using ValleRia.Tick;

namespace ValleRia.Actions
{
    /// <summary>
    /// This action simply delays for a certain amount time and then fire an event when done.
    /// If the game is fast forwarded, the delay will be instant and we need to account for this.
    /// </summary>
    public class Delay : AbstractAction
    {
        private TimeSpan m_delay;
        private TickReceiver m_receiver;

        public Delay(TimeSpan _delay)
        {
            m_delay = _delay;
        }

        public Delay(double _timeSec) : this(TimeSpan.FromSeconds(_timeSec))
        {
        }

        public Delay(float _timeSec) : this(TimeSpan.FromSeconds(_timeSec))
        {
        }

        protected override void ExecuteNow()
        {
            // When fast-forwarding the timeout is zero, so the delay ends on the next tick instead
            // of at once.
            m_receiver = TickHelper.SetTimeout(GetDelay(), (_delay) => Finish());
        }

        private TimeSpan GetDelay()
        {
            return ExecutionSpeed == ExecutionSpeed.Normal
                ? m_delay
                : TimeSpan.Zero;
        }

        protected override void AbortCustom()
        {
            RemoveTimeout();
        }

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            // A fast-forward that arrives during a running delay restarts it with a zero timeout.
            // A delay that has not started picks up the speed when Execute runs.
            if (State == ActionState.Executing)
            {
                RemoveTimeout();
                ExecuteNow();
            }
        }

        private void RemoveTimeout()
        {
            // m_receiver is only set by ExecuteNow, so this runs with no timeout if the delay was
            // aborted before it started.
            GlobalTick.Agent.RemoveListener(m_receiver);
        }

        public override bool CanAbortWhileExecuting { get { return true; } }
    }
}
