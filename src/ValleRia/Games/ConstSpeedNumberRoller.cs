/*
 * Rolls by a fixed step per tick, with the step's sign set by the roll direction.
 */
namespace ValleRia.Games {
	public class ConstSpeedNumberRoller : AbstractNumberRoller {
        float m_step;
        
        float CurrentStep { get { return m_step * (float)CurrentDirection; } }
        
        public ConstSpeedNumberRoller(INumericDisplay _display, float _speedPerTick) 
            : base(_display) {
            m_step = _speedPerTick;
        }
        
        protected override double Next(double _currentVal) {
            return _currentVal + CurrentStep;
        }
        
        protected override bool IsTargetReached(double _currentVal) {
            // A positive direction times step means reached is at or above the target, otherwise
            // at or below. Example: step 5 from 0 to 12 shows 5 and 10, then 15 counts as reached
            // and the display snaps to 12.
            bool isOvershot = ((float)CurrentDirection * m_step) > 0;
            if (isOvershot) {
                return _currentVal >= TargetVal;
            }
            return _currentVal <= TargetVal;
        }
    }
}
