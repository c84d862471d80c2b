/*
 * Computes what a session really costs. A session whose nominal cost is zero stays free. Otherwise
 * the nominal amount is ignored and the cost is the sum of per-game costs chosen from each game's
 * availability reason. Example: a CustomWorkout with a single game is nominally 0 and so costs 0,
 * while a QuickGame sums the cost of every listed game.
 */
using System.Collections.Generic;
using ValleRia.Logging;

namespace ZENLALIA
{
    public class StandardRealEnergyCostProvider : IRealEnergyCostProvider
    {
        private INominalEnergyCostProvider m_nominalCostProvider;
        private IGameAvailabilityHelper m_availabilityHelper;

        public StandardRealEnergyCostProvider(INominalEnergyCostProvider _nominalCostProvider, IGameAvailabilityHelper _availabilityHelper)
        {
            m_nominalCostProvider = _nominalCostProvider;
            m_availabilityHelper = _availabilityHelper;
        }

        public int GetEneryCostForSession(PlaySessionMode _mode, IList<string> _games)
        {
            int nominalCost = m_nominalCostProvider.GetEneryCostForSession(_mode, _games);
            if (nominalCost == 0)
            {
                return 0;
            }

            int result = 0;
            foreach (var game in _games)
            {
                MinigameAvailabilityReason reason = m_availabilityHelper.GetMinigameAvailabilityReason(game);
                int cost = ZENLALIAConsts.GetMinigameEnergyCost(reason);
                result += cost;
            }

            return result;
        }
    }
}
