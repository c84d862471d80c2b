/*
 * Persists an energy count and ties it to a TimeEnergyRefiller that schedules one refill date per
 * missing unit. Manual changes through Consume, Add and Refill update the container, tell the
 * refiller to add or drop dates, save, and dispatch EnergyUpdate, plus EnergyFullyRestored when
 * full. Timed refills go the other way: the refiller removes the due dates itself and dispatches
 * EnergyRefill, and notify adds the units without touching the refiller again. The constructor and
 * Reset set the maximum to the number of refill delays.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Tick;

namespace ZENLALIA
{
    public class EnergyMgr : EventDispatcher, IEnergyMgr
    {
        private const string kSaveUnits = "nrg_units";

        private EnergyContainer m_container;
        private ValleRia.PersistentStorage.IPersistentStorage m_storage;
        private ITickAgent m_tickAgent;
        private TimeEnergyRefiller m_refiller;

        #region ctor

        public EnergyMgr(IList<TimeSpan> _delays, ValleRia.PersistentStorage.IPersistentStorage _storage, ITickAgent _tickAgent)
        {
            // Energy is 0 only until LoadState reads the saved value, which defaults to MaxEnergy
            // when nothing is stored.
            m_container = new EnergyContainer(_delays.Count, 0);

            m_storage = _storage;
            m_tickAgent = _tickAgent;

            // CreateRefiller loads refill dates while energy is still 0; LoadState loads them
            // again once the saved energy is known.
            CreateRefiller(_delays);
            LoadState();
        }

        /// <summary>
        /// Unhooks from the refiller's listeners when this object is collected.
        /// </summary>
        ~EnergyMgr()
        {
            m_refiller.RemoveListener(this);
        }

        /// <summary>
        /// Rebuilds the container with the new delay count as its maximum, keeping the current
        /// energy clamped to it. It also replaces the refiller so the delays match.
        /// </summary>
        public void Reset(IList<TimeSpan> _delays)
        {
            int currentEnergy = Energy;
            m_container = new EnergyContainer(_delays.Count, currentEnergy);
            CreateRefiller(_delays);
            SaveState();
        }

        private void CreateRefiller(IList<TimeSpan> _delays)
        {
            // The old refiller stops reporting to this manager before it is replaced.
            if (m_refiller != null)
            {
                m_refiller.RemoveListener(this);   
            }

            m_refiller = new TimeEnergyRefiller(_delays, m_storage, m_tickAgent);
            m_refiller.AddListener(this);
            
            LoadRefillerState();
        }
        #endregion

        #region EnergyMrg Implementation
        public void LoadState()
        {
            var units = m_storage.Get<int>(kSaveUnits, MaxEnergy);
            Energy = units;

            LoadRefillerState();
        }

        private void SaveState()
        {
            m_storage.Set(kSaveUnits, Energy);
        }

        private void LoadRefillerState()
        {
            // Loads at most one refill date per missing unit.
            m_refiller.LoadState(MaxEnergy - Energy);
        }

        #endregion

        #region IEnergyContainer implementation

        public int Energy
        {
            get
            {
                return m_container.Energy;
            }
            // Every assignment is saved at once under kSaveUnits.
            set
            {
                m_container.Energy = value;
                SaveState();
            }
        }

        public int MaxEnergy
        {
            get
            {
                return m_container.MaxEnergy;
            }set
            {
                m_container.MaxEnergy = value;
            }
        }

        private void DispatchUpdate()
        {
            DispatchEvent(new EnergyUpdate(Energy, m_refiller.RefillDates));
            if (Energy == MaxEnergy)
            {
                DispatchEvent(new EnergyFullyRestored(m_refiller.RefillDates));
            }
        }

        public TimeSpan TimeToUnitRefill
        {
            get
            {
                if (Energy < MaxEnergy)
                {
                    return m_refiller.TimeToUnitRefill;
                }
                return TimeSpan.Zero;
            }
        }

        public double CurrentRefillPercentage(int _delayIndex)
        {
            return m_refiller.CurrentRefillPercentage(_delayIndex);
        }

        /// <summary>
        /// The container is tried first. Only a successful consume starts refill timers, one per
        /// unit, and then saves and notifies.
        /// </summary>
        public bool Consume(int _units)
        {
            var res = m_container.Consume(_units);
            if (res)
			{
                m_refiller.HandleEnergyConsumed(_units);
                SaveState();
                DispatchUpdate();
            }
            return res;
        }

        /// <summary>
        /// On success, drops that many of the latest refill dates because those slots are now
        /// filled. A negative amount can lower energy here but drops no dates.
        /// </summary>
        public bool Add (int _units)
        {
            var res = AddSilently(_units);
            if (res)
            {
                m_refiller.HandleEnergyAdded(_units);
                DispatchUpdate();
            }
            return res;
        }

        /// <summary>
        /// Used for timed refills. The refiller has already removed the due dates, so it is not
        /// told again.
        /// </summary>
        private void AddOnTick(int _units)
        {
            var res = AddSilently(_units);
            if (res)
            {
                DispatchUpdate();
            }
        }

        private bool AddSilently (int _units)
        {
            var res = m_container.Add(_units);
            if (res)
            {
                SaveState();
            }
            return res;
        }

        /// <summary>
        /// Refill dates are dropped by the number of units actually gained, so a full container
        /// drops none.
        /// </summary>
        public int Refill()
        {
            int startEnergy = Energy;
            Energy = m_container.Refill();
            m_refiller.HandleEnergyAdded(Energy - startEnergy);
            SaveState();
            DispatchUpdate();
            return Energy;
        }

        public bool IsEnergyFull
        {
            get
            {
                return m_container.IsEnergyFull;
            }
        }
        #endregion

        #region IEventReceiver
        /// <summary>
        /// Only EnergyRefill events are handled; any other event is ignored.
        /// </summary>
        public void notify(Event _event)
        {
            if (_event.type == EnergyRefill.EVENT_ID)
            {
                var refillEvent = _event as EnergyRefill;
                AddOnTick(refillEvent.Units);
            }
        }
        #endregion
    }
}
