/*
 * Awards a one-off move bonus at the last move of a minigame. SetMoves records the current and
 * maximum moves and clears the previous bonus. ApplyCustom then requires current ≥ maximum, no
 * earlier award in this minigame and, unless forced, a random pass, and MoveBonus exposes the
 * result. The award flag resets only in HandleNewMinigameCustom.
 */
using System;
using ZENLALIA;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class ExtraMovesEndExecutor : AbstractEffectExecutor
	{        
		private int m_currentMoves;
        private int m_maxMoves;
        private BonusParams m_bonus;
  
        /// <summary>
        /// Blocks a second award within one minigame.
        /// </summary>
        private bool m_bonusGiven;

        public ExtraMovesEndExecutor() : base(PerkConsts.EXTRA_MOVES_END_TRAIT)
		{
            m_bonusGiven = false;
        }

        public void SetMoves(int _currentMoves, int _maxMoves)
		{
            m_bonus = null;
			m_currentMoves = _currentMoves;
			m_maxMoves = _maxMoves;
		}

        public override void HandleNewMinigameCustom()
		{
			m_bonusGiven = false;
		}

		public BonusParams MoveBonus
		{
			get { return m_bonus; }
		}

		protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
            if (m_currentMoves < m_maxMoves)
            {
                Logger.Debug("No extra moves will be given at this point, as the game is not at its last move.");
                return;
            }

 			if (m_bonusGiven)
			{
				Logger.Error("ExtraMovesEnd has already been applied in this mini game session, and will not be applied again.");
				return;
			}

			var efct = _effect as IExtraMovesEffect;
					
			if (!_force)
			{
				if (!CheckRandomPass(_effect))
				{
					Logger.Error("RandomUse blocked extra moves, sorry for that.");
					return;
				}
				
				Logger.Error("RandomUse allowed giving extra moves");
			}
			else
			{
				Logger.Error("Forced to give extra moves");
			}
            // Rounds up, so a fraction of 0.1 with 25 moves gives 2.5 and then 3 extra moves,
            // while a fraction of 0 gives 0.
            var mvs = Convert.ToInt32(Math.Ceiling(efct.ExtraPercent * m_maxMoves));
			m_bonus = new BonusParams(Bonus.WithMoves(mvs), BonusType.MovesPerk);
			m_bonusGiven = true;
			Logger.Debug("ExtraMoves bonus given=" + m_bonus);			
		}		
	}
}
