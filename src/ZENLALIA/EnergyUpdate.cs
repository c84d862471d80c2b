/*
 * Event that EnergyMgr dispatches after Consume, Add, Refill and timed refills. It carries the new
 * unit count and the current refill dates list, and ToString prints both for logging.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Collections;

namespace ZENLALIA
{
    public class EnergyUpdate : Event
    {
        public const string EVENT_ID = "EnergyUpdate";

        private int m_units;
        private IList<DateTime> m_refillDates;

        public EnergyUpdate(int _units, IList<DateTime> _refillDates) : base(EVENT_ID)
        {
            m_units = _units;
            m_refillDates = _refillDates;
        }

        public int Units { get { return m_units; } }
        public IList<DateTime> RefillDates { get { return m_refillDates; } }

        public override string ToString()
        {
            return string.Format("[EnergyUpdate: Units={0}, RefillDates={1}]", Units, RefillDates.Dump());
        }
    }
}
