/*
 * Builds a fresh executor for an effect by comparing its EffectType with the trait strings in
 * PerkConsts. ExecutorRepo calls it once per trait and caches the result. Most executors take no
 * arguments, but the energy-refill executor receives the energy manager, looked up from the
 * application's service registry at creation time.
 */
using System;
using ZENLALIA;
using ValleRia;

namespace ZENLALIA.Perks
{    
	public static class ExecutorFactory
	{
		/// <summary>
		/// Maps an effect's EffectType to a new executor. Both in-game score traits share
		/// InGameScoreExecutor, and both time-extension traits TimeExtensionExecutor. Any trait
		/// added to PerkConsts needs a branch here.
		/// </summary>
		public static IEffectExecutor CreateExecutor(AbstractPerkEffect _effect)
		{
            if (_effect.EffectType == PerkConsts.IN_GAME_SCORE_SPEED_TRAIT ||
                _effect.EffectType == PerkConsts.IN_GAME_SCORE_MISTAKE_TRAIT)
			{
				return new InGameScoreExecutor();
			}
			else if (_effect.EffectType == PerkConsts.END_GAME_SCORE_TRAIT)
			{
				return new EndGameScoreExecutor();
			}
			else if (_effect.EffectType == PerkConsts.END_GAME_XP_TRAIT)
			{
				return new EndGameXPExecutor();
			}
			else if (_effect.EffectType == PerkConsts.END_GAME_TOKENS_TRAIT)
			{
				return new EndGameTokensExecutor();
			}
            else if (_effect.EffectType == PerkConsts.MISTAKE_SAVE_TRAIT)
            {
                return new MistakeSaveExecutor();
            }
            else if (_effect.EffectType == PerkConsts.TIME_EXTENSION_END_TRAIT ||
                _effect.EffectType == PerkConsts.TIME_EXTENSION_START_TRAIT)
            {
                return new TimeExtensionExecutor();
            }
            else if (_effect.EffectType == PerkConsts.ENERGY_REFILL_BEST_SCORE_TRAIT)
            {
                // The IEnergyMgr is resolved here once per new executor, so that service must be
                // registered before the first energy-refill effect is processed.
                return new EnergyRefillExecutor(ValleRia.Application.ServicesByType.GetService<IEnergyMgr>());
            }
            else if (_effect.EffectType == PerkConsts.EXTRA_MOVES_END_TRAIT)
            {
                return new ExtraMovesEndExecutor();
            }
            else
                throw new ArgumentException("Cannot create executor for effect of type '" + _effect.EffectType +
                    "', since there is no condition that checks for its trait in order" +
                    " to create the corresponding executor instance.");
		}
	}
}
