/*
 * Event that EnergyMgr dispatches when energy equals its maximum, carrying the refill dates list
 * given to its constructor.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;

namespace ZENLALIA
{
    public class EnergyFullyRestored : Event
    {
        public const string EVENT_ID = "EnergyFullyRestored";

        private IList<DateTime> m_refillDates;

        public EnergyFullyRestored(IList<DateTime> _refilLDates) : base(EVENT_ID)
        {
            m_refillDates = _refilLDates;
        }

        public IList<DateTime> RefillDates { get { return m_refillDates; } }
    }
}
