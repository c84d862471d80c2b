/*
 * Branches on the current energy without changing it. The success branch runs only when the energy
 * equals the required units exactly, and every other value takes the failure branch.
 */
using ValleRia.Actions;
using ValleRia.Application;

namespace ZENLALIA.Flow
{
    public class EnergyBasedDualAction : AbstractDualResultAction
    {
        private int m_unitsToSucceed;

        public EnergyBasedDualAction(int _energyUnitsToSucceed, IAction _successAction, IAction _failureAction) : base(_successAction, _failureAction)
        {
            m_unitsToSucceed = _energyUnitsToSucceed;
        }

        protected override void ExecuteNow()
        {
            var energyMgr = ServicesByType.GetService<IEnergyMgr>();
            var energy = energyMgr.Energy;
            // A negative requirement stands for full energy. For example, with -1 and a MaxEnergy
            // of 5, success needs an energy of exactly 5.
            var unitsToSucceed = m_unitsToSucceed < 0 ? energyMgr.MaxEnergy : m_unitsToSucceed;
            if (energy == unitsToSucceed)
            {
                HandleSuccess();
            }
            else
            {
                HandleFailure();
            }
        }
    }
}
