/*
 * Schedules when missing energy units come back and reports due units on each tick. Consuming
 * units appends refill dates in ascending order, each one a delay after the previous date or after
 * now. Ticks count the dates that have passed, remove them from the front and dispatch
 * EnergyRefill. Manual additions remove dates from the back instead. Every change to the list is
 * saved as comma-separated UNIX timestamps under kSaveRefillDates.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Utils.Date;
using ValleRia;
using ValleRia.PersistentStorage;

using System.Linq;


namespace ZENLALIA
{
    public class TimeEnergyRefiller : EventDispatcher, ITickListener
    {
        private const string kSaveRefillDates = "nrg_refills";

        /**
         * Energy slot filling times from the next empty tank to the last, eg:
         * delays => [5:35, 15:35, 30:35, 1:00:35]
         */
        private IList<TimeSpan> m_delays;
        
        /**
         * Energy slot refilling dates from the first empty slot to the last, eg:
         * refillDate => [10:20:30, 10:20:40, 10:20:55, 10:21:06]
         */
        private IList<DateTime> m_refillDates;
        
        private IPersistentStorage m_storage;
        private ITickAgent m_tickAgent;

        public TimeEnergyRefiller(IList<TimeSpan> _refillDelays, IPersistentStorage _storage, ITickAgent _tickAgent)
        {
            m_storage = _storage;
            m_tickAgent = _tickAgent;

            m_delays = _refillDelays;
            m_refillDates = new List<DateTime>();

            // Registers for ticks at once; the finalizer unregisters.
            m_tickAgent.AddListener(this);
        }

        public IList<DateTime> RefillDates
        {
            get { return m_refillDates; }
        }
        
        ~TimeEnergyRefiller()
        {
            m_tickAgent.RemoveListener(this);
        }

        #region TimeEnergyRefiller implementation
        /// <summary>
        /// Clears pending dates and saves the empty list.
        /// </summary>
        public void Reset()
        {
            m_refillDates = new List<DateTime>();
            SaveState();
        }

        /// <summary>
        /// Removes from the front, where the due dates sit because the list is ascending.
        /// </summary>
        private void HandleEnergyAddedOnTick(int _units)
        {
            for (; m_refillDates.Count > 0 && _units > 0; --_units)
            {
                DateTime last = m_refillDates[0];
                RemoveRefillDate(last);
            }
        }

        /// <summary>
        /// Removes the latest dates so the earlier timers keep running. Example: dates [10:05,
        /// 10:20] and one unit added leave [10:05].
        /// </summary>
        public void HandleEnergyAdded(int _units)
        {
            for (; m_refillDates.Count > 0 && _units > 0; --_units)
            {
                DateTime last = m_refillDates[m_refillDates.Count - 1];
                RemoveRefillDate(last);
            }
        }
        
        public void HandleEnergyConsumed(int _units)
        {
            for (int i = 0; i < _units; i++)
            {
                StartNext();
            }
        }

        /// <summary>
        /// Time until the earliest pending date, never negative, and zero when nothing is pending.
        /// </summary>
        public TimeSpan TimeToUnitRefill
        {
            get
            {
                if (m_refillDates.Count == 0)
                {
                    return TimeSpan.Zero;
                }
				
				TimeSpan currentTime  = m_refillDates[0] - DateTime.Now;
                if (currentTime.TotalSeconds < 0)
                {
                    currentTime = TimeSpan.Zero;
                }
                return currentTime;
            }
        }

        /// <summary>
        /// Fraction of a delay already elapsed, with the index counted from the end of m_delays.
        /// Example: 4 delays and _delayIndex 0 use m_delays[3]; 30 s left of a 60 s delay gives
        /// 0.5. Returns 1 when nothing is pending or the next date has passed.
        /// </summary>
        public double CurrentRefillPercentage(int _delayIndex)
        {
            TimeSpan current = TimeToUnitRefill;

            if (current == TimeSpan.Zero)
            {
                return 1;
            }
            int index = m_delays.Count - _delayIndex - 1;
            double current_time = current.TotalSeconds;
            
            double max = m_delays[index].TotalSeconds;

            double currentFraction = current_time/max;

            return 1 - currentFraction;
        }

        /// <summary>
        /// Example: delays [5 min, 15 min], no pending dates at 10:00, and two units consumed. The
        /// first date is 10:05 using delay 0, and the second is 10:05 + 15 min = 10:20. The pending
        /// count picks the delay, so it must stay below m_delays.Count.
        /// </summary>
        private void StartNext()
        {
            DateTime newStart;
            int count = m_refillDates.Count;
            if (count == 0)
            {
                newStart = DateTime.Now;
            }
            else
            {
                newStart = m_refillDates[m_refillDates.Count - 1];
            }

            var newRefillDate = newStart + m_delays[count];
            AddRefillDate(newRefillDate);
        }

        private void AddRefillDate(DateTime _date)
        {
            m_refillDates.Add(_date);
            SaveState();
        }

        /// <summary>
        /// Removes only the first date equal to _date, then saves even if none matched.
        /// </summary>
        private void RemoveRefillDate(DateTime _date)
        {
            for(int i = 0; i < m_refillDates.Count; ++i)
            {
                DateTime item = m_refillDates[i];
                if (_date.CompareTo(item) == 0)
                {
                    m_refillDates.RemoveAt(i);
                    break;
                }
            }
            
            SaveState();
        }

        /// <summary>
        /// Rebuilds the list from storage, keeping at most the first _maxRefills dates. Example:
        /// three stored dates and _maxRefills 2 keep the first two, and the final save writes the
        /// trimmed list back. An empty stored string yields no dates.
        /// </summary>
        public void LoadState(int _maxRefills)
        {
            m_refillDates.Clear();
            var str = m_storage.Get<string>(kSaveRefillDates, string.Empty);
            var strList = new List<string>(str.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));

            int addedDates = 1;
            foreach (var item in strList)
            {
                var date = DateUtils.dateFromUNIXTimestamp(Convert.ToInt64(item));
                AddRefillDate(date);
                if (addedDates++ >= _maxRefills)
                {
                    break;
                }
            }
            
            SaveState();
        }
        
        private void SaveState()
        {
            var strList = new List<string>();
            foreach (var refillDate in m_refillDates)
            {
                strList.Add(DateUtils.GetUNIXTimestamp(refillDate).ToString());
            }

            m_storage.Set(kSaveRefillDates, string.Join(",", strList.ToArray()));
        }

        #endregion
        #region ITickListener implementation
        /// <summary>
        /// Counts due dates on a copy, removes that many from the front, then dispatches the count
        /// with the list as it is after removal.
        /// </summary>
        public void Tick(float _dt)
        {
            var currentTime = DateTime.Now; 
            var refillTimes = new List<DateTime>(m_refillDates);

            int addedEnergy = 0;
            foreach (var item in refillTimes)
            {
                if (currentTime.CompareTo(item) >= 0)
                {
                    addedEnergy ++;
                }
            }

            if (addedEnergy > 0)
            {
                HandleEnergyAddedOnTick(addedEnergy);
                DispatchEvent(new EnergyRefill(addedEnergy, m_refillDates));
            }
        }
        #endregion
    }
}
