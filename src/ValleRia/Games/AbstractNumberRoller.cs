/*
 * Animates a numeric display from the value it shows to a target, one step per tick. RollTo reads
 * the start value from the display, picks a direction and adds the roller as a listener on
 * SW.TickAgent. Each Tick asks the subclass for the next value through Next and tests it with
 * IsTargetReached. When the target is reached, HandleTargetReached writes the exact target,
 * removes the listener, runs the OnTargetReached hook and dispatches NumberRollingComplete.
 */
using ValleRia.Events;
using ValleRia.Core;
using ValleRia.Tick;

namespace ValleRia.Games {
    public abstract class AbstractNumberRoller : EventDispatcher, IBroadcastingNumberRoller, ITickListener {
        public enum Direction {
            Upwards  = 1,
            Downwards = -1
        };

        INumericDisplay m_display;
        double m_targetVal;
        double m_currentVal;

        Direction m_direction;

        protected abstract double Next(double _currentVal);
        protected abstract bool IsTargetReached(double _currentVal);

        public AbstractNumberRoller(INumericDisplay _display) {
            m_display = _display;
            m_currentVal = 0;
        }

        public void RollTo(double _val) {
            m_targetVal = _val;
            // Starting from the display rather than m_currentVal keeps a roll correct after
            // SetValueImmediately, which never updates m_currentVal.
            m_currentVal = m_display.Value;
            m_direction = m_targetVal >= m_currentVal ? Direction.Upwards : Direction.Downwards;

            Start();
        }

        public void SetValueImmediately(double _val) {
            m_targetVal = _val;
            // Finishes the way a completed roll does, so the display update, listener removal,
            // hook and event all happen even when no roll was running.
            HandleTargetReached();
        }

        public void Start() {
            SW.TickAgent.AddListener(this);
        }

        public void Stop() {
            SW.TickAgent.RemoveListener(this);
        }

        public double TargetValue { get { return m_targetVal; } }
        public bool IsRolling { get { return SW.TickAgent.HasListener(this); } }

        public void Tick(float _dt) {
            var nextVal = Next(m_currentVal);
            if (IsTargetReached(nextVal)) {
                // The display ends on the exact target, not on the stepped value that went past
                // it.
                HandleTargetReached();
            } else {
                m_display.Value = nextVal;
            }
            m_currentVal = nextVal;
        }

        void HandleTargetReached() {
            m_display.Value = m_targetVal;
            Stop();
            OnTargetReached();
            DispatchEvent(new NumberRollingComplete());
        }

        protected virtual void OnTargetReached() {}

        protected double TargetVal { get { return m_targetVal; } }
        protected Direction CurrentDirection { get { return m_direction; } }
    }
}
