/*
 * Rolls with a step that is multiplied by the acceleration after every tick, and puts the step
 * back to its initial size when a roll finishes so the next roll starts at the same pace.
 */
namespace ValleRia.Games {
    public class AccelNumberRoller : AbstractNumberRoller {
        float m_step;
        float m_acceleration;
        float m_initialStep;

        float CurrentStep { get { return m_step * (float)CurrentDirection; } }

        public AccelNumberRoller(INumericDisplay _display, float _step, float _acceleration) 
            : base(_display) {
            m_step = _step;
            m_initialStep = m_step;
            m_acceleration = _acceleration;
        }

        protected override double Next(double _currentVal) {
            var val = _currentVal + CurrentStep;
            m_step = m_step * m_acceleration;

            return val;
        }

        protected override bool IsTargetReached(double _currentVal) {
            // The sign of direction times the following step picks which side of the target counts
            // as reached. Example: step 1, acceleration 2, rolling from 0 to 10 shows 1, 3 and 7,
            // then 15 counts as reached and the display snaps to 10.
            var isOvershot = ((float)CurrentDirection * (m_step * m_acceleration)) > 0;

            if (isOvershot) {
                return _currentVal >= TargetVal;
            }
            return _currentVal <= TargetVal;
        }

        protected override void OnTargetReached() {
            m_step = m_initialStep;
        }
    }
}
