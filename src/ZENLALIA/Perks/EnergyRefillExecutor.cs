/*
 * Grants energy when a perk fires and the finished games include a best score. SetInfo must supply
 * the results and metrics before an effect is applied. ApplyCustom then runs the random check
 * unless forced, and skips the reward while a free-energy pass is active. Otherwise it calls
 * RewardEnergy only if IsBestScore finds a match. The energy manager is handed in at construction.
 */
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Content;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class EnergyRefillExecutor : AbstractEffectExecutor
	{
        private IEnergyMgr m_energyMgr;
        private IBasicMetrics m_metrics;
        private IList<GameResultInfo> m_results;

        public EnergyRefillExecutor(IEnergyMgr _energyMgr) : base(PerkConsts.ENERGY_REFILL_BEST_SCORE_TRAIT)
		{
            this.m_energyMgr = _energyMgr;
		}

        public void SetInfo(IList<GameResultInfo> _results, IBasicMetrics _metrics)
        {            
            this.m_results = _results;
            this.m_metrics = _metrics;
        }

        protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
            var efct = _effect as IEnergyRefillEffect;

            if (!_force)
            {
                if (!CheckRandomPass(_effect))
                {
                    Logger.Debug("RandomUse blocked free energy, sorry for that.");
                    return;
                }

                Logger.Debug("RandomUse allowed giving free energy" +
                             ", will check if it's a best score, in order to give " + efct.EnergyUnits + " units" );
            }
            else
            {

                Logger.Debug("Forced to give free energy" +
                             ", will will check if it's a best score, in order to give " + efct.EnergyUnits + " units");
            }

            // Checked after the random roll, so an active free-energy pass stops the reward
            // whether or not the effect was forced.
            if (HasFreeEnergy)
            {
                Logger.Debug("User currently has a temp or eternal energy pass. Will not apply " + _effect.EffectType);
                return;
            }

            if (IsBestScore)
            {   
                Logger.Debug("This is indeed the user's best score. Will now give " + efct.EnergyUnits + " units");
                RewardEnergy(efct.EnergyUnits);
            }
            else
                Logger.Debug("This is NOT the user's best score. Will give no energy");
		}

        /// <summary>
        /// Reads the flag from the service registered for IFeatureAccessProvider on every access.
        /// </summary>
        private bool HasFreeEnergy
        {
            get
            {
                var featProvider = ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>();
                return featProvider.IsFreeEnergyAvailable;
            }
        }

        /// <summary>
        /// True when any result equals the stored best score for its game, that game has been
        /// played more than once, and the best is positive. Example: 3 plays, best 1200 and result
        /// 1200 give true. A first play (count 1) never qualifies, nor does a best of 0, and an
        /// empty result list gives false.
        /// </summary>
        private bool IsBestScore
        {
            get
            {
                foreach (var res in m_results)
                {
                    var n = m_metrics.GetGamesPlayed(res.gameId);
                    var bs = m_metrics.GetBestScore(res.gameId);
                    if (n > 1 && (res.score == bs) &&(bs > 0))
                        return true;
                }

                return false;
            }
        }

        private void RewardEnergy(int _units)
        {
            if (_units < 0)
            {
                // Negative numbers means Energy Refill (instead of just giving a flat number of units)
                m_energyMgr.Refill();
            }
            else
            {
                m_energyMgr.Add(_units);
            }
        }
        
    }
}
