/*
 * A flow action that refills energy through the IEnergyMgr service and then finishes at once.
 */
using ValleRia.Application;
using ValleRia.Events;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class EnergyRefillAction : AbstractAction
	{
		public EnergyRefillAction()
		{}

		override protected void ExecuteNow()
		{
			ServicesByType.GetService<IEnergyMgr>().Refill();
			Finish();
		}
	}
}
