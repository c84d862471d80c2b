/*
 * Holds an energy count kept between zero and MaxEnergy by the Energy setter. Consume, Add and
 * Refill all go through that setter, so the clamp applies to each of their changes.
 */
namespace ZENLALIA
{
    public class EnergyContainer : IEnergyContainer
    {
        private int m_units;
        private int m_maxUnits;

        public EnergyContainer(int _maxEnergy, int _energy)
        {
            // MaxEnergy is set first so the initial energy is clamped against the right maximum.
            MaxEnergy = _maxEnergy;
            Energy = _energy;
        }

        #region IEnergyContainer implementation

        public int Energy
        {
            get
            {
                return m_units;
            }
            set
            {
                int newValue = value;

                if (newValue > m_maxUnits)
                {
                    newValue = m_maxUnits;
                }
                else if (newValue < 0)
                {
                    newValue = 0;
                }
                m_units =  newValue;
            }
        }

        /// <summary>
        /// Setting a new maximum does not re-clamp the stored Energy.
        /// </summary>
        public int MaxEnergy
        {
            get
            {
                return m_maxUnits;
            }set
            {
                m_maxUnits = value;
            }
        }

        /// <summary>
        /// Refuses negative amounts and amounts above the current energy, leaving energy unchanged
        /// in both cases.
        /// </summary>
        public bool Consume(int _units)
        {
            if (_units < 0)
            {
                return false;
            }
            if (Energy >= _units)
            {
                Add(-_units);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns whether the clamped value changed. Example: max 5 and energy 4, Add(3) ends at 5
        /// and returns true; a further Add(1) returns false.
        /// </summary>
        public bool Add (int _units)
        {
            int oldUnits = Energy;
            Energy += _units;
            return Energy != oldUnits;
        }

        public int Refill()
        {
            Energy = MaxEnergy;
            return Energy;
        }

        public bool IsEnergyFull
        {
            get
            {
                return Energy == MaxEnergy;
            }
        }
        #endregion
    }
}
