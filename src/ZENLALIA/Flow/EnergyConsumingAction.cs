/*
 * Tries to spend a fixed amount of energy. It takes the success branch when the energy manager
 * reports that the spend worked, and the failure branch otherwise.
 */
using ZENLALIA;
using ValleRia.Actions;
using ValleRia.Application;

namespace ZENLALIA.Flow
{
    public class EnergyConsumingAction : AbstractDualResultAction
    {
        private int m_energyCost;
        private string m_context;
        
        public EnergyConsumingAction(int _energyCost, IAction _successAction, IAction _failureAction, string _context) : base(_successAction, _failureAction)
        {
            m_energyCost = _energyCost;
            m_context = _context;
        }

        protected override void ExecuteNow()
        {
            // Energy is read before Consume is called, so the not-enough-energy report gives the
            // amount the player had when trying, along with the cost and the context.
            var currentEnergy = ServicesByType.GetService<IEnergyMgr>().Energy;
            var success = ServicesByType.GetService<IEnergyMgr>().Consume(m_energyCost);
            
            if (success)
            {
                HandleSuccess();
            }
            else
            {
                ZENLALIAAnalytics.instance.NotEnoughEnergy(m_energyCost, currentEnergy, m_context);
                HandleFailure();
            }
        }
    }
}
