/*
 * Turns user state changes from LuminusDispatchProxy into energy actions on IEnergyMgr. For each
 * change it picks one significant resource: the first match in the refill list, then in the
 * increase list. So at most one resource is acted on per change. EnergyExtension also resets the
 * refill delays, which changes the maximum. Every refill resource fills energy and dispatches
 * EnergyFilledUp, while FreeEnergyUnitRefill adds as many units as the change carries.
 */
using System;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.State;
using Brimenex.Events;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Tick;

namespace ZENLALIA
{
    public class EnergySupervisor : EventDispatcher, IEnergySupervisor
    {
        private IEnergyMgr m_energyMgr;
        /// <summary>
        /// Order matters: GetSignificantResource returns the first entry found here, so an earlier
        /// entry wins when a change holds several.
        /// </summary>
        private IList<string> REFILL_REWARDING_RESOURCES = new List<string>{"EnergyRefill", "FreePass",
                                                                                "EnergyExtension", "FreeEnergyRefill"};
        /// <summary>
        /// Refills from these count as purchases. The remaining refill resource, FreeEnergyRefill,
        /// is reported as a level-up.
        /// </summary>
        private IList<string> REFILL_REWARDING_PURCHASES = new List<string>{"EnergyRefill", 
                                                                                "FreePass",
                                                                                "EnergyExtension"};
       	private IList<string> INCREASE_REWARDING_RESOURCES = new List<string>{"FreeEnergyUnitRefill"};

        public EnergySupervisor(IEnergyMgr _energyMgr)
        {
            m_energyMgr = _energyMgr;
            LuminusDispatchProxy.Instance.AddListener(this);
        }

        /// <summary>
        /// Changes without a DiffState are ignored.
        /// </summary>
        private void HandleUserStateChange(UserStateChange _event)
        {
            if (_event.DiffState == null)
            {
                return;
            }

            string significantResource = GetSignificantResource(_event.DiffState);
            if (ShouldUpdateMaxEnergy(significantResource))
            {
                // Runs before the refill, so a new maximum from EnergyExtension is already in
                // place when energy is filled.
                UpdateRefillTimes();
            }
                        
            if (ShouldRefillEnergy(significantResource))
            {
                RefillEnergy(significantResource);
            }
            if (ShouldAddEnergy(significantResource))
            {
                AddEnergy(significantResource, _event.DiffState.GetResourceCount(significantResource));
            }
        }

        private string GetSignificantResource(IResourceCollection _state)
        {
            foreach (var resource in REFILL_REWARDING_RESOURCES)
            {
                if (_state.HasResource(resource))
                {
                    return resource;
                }
            }
            foreach (var resource in INCREASE_REWARDING_RESOURCES)
            {
                if (_state.HasResource(resource))
                {
                    return resource;
                }
            }
            // Null when no listed resource is present; the Should checks then all return false and
            // nothing happens.
            return null;
        }

        private bool ShouldUpdateMaxEnergy(string _significantResource)
        {
            return _significantResource == "EnergyExtension";
        }

        private bool ShouldRefillEnergy(string _significantResource)
        {
            return REFILL_REWARDING_RESOURCES.Contains(_significantResource);
        }

        private bool ShouldAddEnergy(string _significantResource)
        {
            return INCREASE_REWARDING_RESOURCES.Contains(_significantResource);
        }
        
        private void UpdateRefillTimes()
        {
            m_energyMgr.Reset(ZENLALIALumHelper.Instance.GetEnergyRefillDelays());
        }

        private void RefillEnergy(string _significantResource)
        {
            m_energyMgr.Refill();
            DispatchEvent(new EnergyFilledUp(GetRefillSource(_significantResource)));
        }
        private void AddEnergy(string _significantResource, int _units)
        {
            // The unit count is the significant resource's count in the diff state.
            m_energyMgr.Add(_units);
        }
        private EnergyFilledUp.Source GetRefillSource(string _significantResource)
        {
            if (REFILL_REWARDING_PURCHASES.Contains(_significantResource))
            {
                return EnergyFilledUp.Source.Purchase;
            }
            return EnergyFilledUp.Source.LevelUp;
        }

        public void notify(Event _event)
        {
            if (_event.type == "UserStateChange")
            {
                HandleUserStateChange(_event as UserStateChange);
            }
        }
    }
}
