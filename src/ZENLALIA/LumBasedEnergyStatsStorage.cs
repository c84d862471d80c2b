/*
 * Tracks energy statistics by listening to the energy manager, the supervisor and
 * LuminusDispatchProxy. Each EnergyUpdate with zero units increments a counter kept in the instant
 * metrics storage. A small state machine records whether energy ran out after a purchased refill.
 * A purchase EnergyFilledUp moves it to RefillPurchased, the next zero update moves it to
 * EnergyOverAfterRefill, and the next non-zero update after that returns it to Default.
 */
using ValleRia;
using ValleRia.Events;
using Brimenex.Core;
using Brimenex.GameMetrics;
using Brimenex.Events;
using Application = ValleRia.Application;

namespace ZENLALIA
{
    public class LumBasedEnergyStatsStorage : IEnergyStatsProvider, IEventReceiver
    {
        private const string kTimesReacheZeroEnergy = "times_reached_zero_energy";

        private enum EnergyOverAfterRefillState
        {
            Default,
            RefillPurchased,
            EnergyOverAfterRefill
        };

        private IEnergyMgr m_mgr;
        private IEnergySupervisor m_supervisor;
        /// <summary>
        /// Example: a purchased refill, then play down to 0, gives EnergyOverAfterRefill; a timed
        /// refill of one unit then gives Default. Non-zero updates while in RefillPurchased leave
        /// the state there.
        /// </summary>
        private EnergyOverAfterRefillState m_energyOverState;

        public LumBasedEnergyStatsStorage(IEnergyMgr _mgr, IEnergySupervisor _supervisor)
        {
            m_mgr = _mgr;
            m_supervisor = _supervisor;
            m_energyOverState = EnergyOverAfterRefillState.Default;
            m_mgr.AddListener(this);
            m_supervisor.AddListener(this);
            LuminusDispatchProxy.Instance.AddListener(this);
        }
        public int TimesEnergyReachedZero
        {
            get
            {
                return Metrics.GetMetric<int>(kTimesReacheZeroEnergy, 0);
            }
        }
        public bool HasJustReachedZeroAfterJustPurchasingEnergyRefill
        {
            get
            {
                return m_energyOverState == EnergyOverAfterRefillState.EnergyOverAfterRefill;
            }
        }
        /// <summary>
        /// Reads the stored count and writes the count plus one as an int metric.
        /// </summary>
        private void IncreaseTimesEnergyReachedZero()
        {
            var times = TimesEnergyReachedZero;
            Metrics.AddMetric(kTimesReacheZeroEnergy, times + 1, MetricType.INT);
        }

        private void HandleEnergyUpdate(EnergyUpdate _event)
        {
            if (_event.Units == 0)
            {
                IncreaseTimesEnergyReachedZero();
                if (m_energyOverState == EnergyOverAfterRefillState.RefillPurchased)
                {
                    m_energyOverState = EnergyOverAfterRefillState.EnergyOverAfterRefill;
                }
            }
            else
            {
                if (m_energyOverState == EnergyOverAfterRefillState.EnergyOverAfterRefill)
                {
                    m_energyOverState = EnergyOverAfterRefillState.Default;
                }
            }
        }

        private void HandleEnergyRefill(EnergyFilledUp _event)
        {
            // Level-up refills leave the state unchanged. A purchase overrides any state,
            // including EnergyOverAfterRefill.
            if (_event.RefillSource == EnergyFilledUp.Source.Purchase)
            {
                m_energyOverState = EnergyOverAfterRefillState.RefillPurchased;
            }
        }

        #region Helper
        private IMetricsValueStorage Metrics
        {
            get
            {
                // Looked up by service ID on each access.
                return Application.ServicesByID.GetService<IMetricsValueStorage>("luminus_instant_metrics");
            }
        }
        #endregion

        #region IEventReceiver
        public void notify(Event _event)
        {
            if (_event.type == EnergyUpdate.EVENT_ID)
            {
                HandleEnergyUpdate(_event as EnergyUpdate);
            }
            else if (_event.type == EnergyFilledUp.EVENT_ID)
            {
                HandleEnergyRefill(_event as EnergyFilledUp);
            }
        }
        #endregion
    }
}
