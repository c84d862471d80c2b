/*
 * Event from the refiller reporting how many units became due on a tick. It also carries the
 * refill dates list as it stands after those units were removed.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Collections;

namespace ZENLALIA
{
    public class EnergyRefill : Event
    {
        public const string EVENT_ID = "EnergyRefill";

        private int m_units;
        private IList<DateTime> m_refillDates;
        
        public EnergyRefill(int _units, IList<DateTime> _refillDates) : base(EVENT_ID)
        {
            m_units = _units;
            m_refillDates = _refillDates;
        }
        
        public int Units { get { return m_units; } }
        public IList<DateTime> RefillDates { get { return m_refillDates; } }
        
        public override string ToString()
        {
            return string.Format("[EnergyFullyRestored: RefillDates={0}]", RefillDates.Dump());
        }
    }
}
