/*
 * Adds a fixed number of energy units through the energy service and finishes at once, without
 * checking any result.
 */
using ValleRia.Actions;
using ValleRia.Application;

namespace ZENLALIA.Flow
{
	public class EnergyIncreaseAction : AbstractAction
	{
		private int m_additionalUnits;

		public EnergyIncreaseAction(int _additionalUnits)
		{
			m_additionalUnits = _additionalUnits;
		}

		protected override void ExecuteNow()
		{
			ServicesByType.GetService<IEnergyMgr>().Add(m_additionalUnits);
			Finish();
		}
	}
}
