/*
 * Adjusts a float minigame score through either the speed or the mistake effect, using the last
 * answer from the supplied stats. Callers set the score, the speed bonus factor and the stats,
 * apply effects, then read ProcessedScore. Each application multiplies the running score.
 */
using ZENLALIA;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class InGameScoreExecutor : AbstractEffectExecutor
	{		
		private float m_score;
		private float m_speedBonusFactor;
		private IImmutableGameStats m_stats;
		
		public InGameScoreExecutor() : base(PerkConsts.IN_GAME_SCORE_SPEED_TRAIT,
			PerkConsts.IN_GAME_SCORE_MISTAKE_TRAIT)
		{
		}

		public void SetInitialScore(float _score)
		{
			m_score = _score;
		}	
		
		public void SetSpeedBonusFactor(float _speedBonusFactor)
		{
			m_speedBonusFactor = _speedBonusFactor;
		}

		public void SetStats(IImmutableGameStats _stats)
		{
			m_stats = _stats;
		}

		public float ProcessedScore
		{
			get { return m_score; }
        }

        protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
            // Any effect that is not a speed effect is handled as a mistake effect.
            if (_effect is IInGameScoreSpeedEffect)
			{
                var efct = _effect as IInGameScoreSpeedEffect;
				ApplySpeedBonusEffect(efct);
			}
			else
			{
                var efct = _effect as IInGameScoreMistakeEffect;
				ApplyMistakeEffect(efct);
			}
		}
		
		private void ApplySpeedBonusEffect(IInGameScoreSpeedEffect _effect)
		{
			// The factor only gates the bonus: when it is positive and the last answer was a win,
			// 100 with multiplier 1.5 becomes 150.
			if (PlayerWonLastLevel && m_speedBonusFactor > 0)
			{
				m_score *= _effect.ScoreMultiplier;
			}			
		}

		private bool PlayerWonLastLevel
		{
			get { return m_stats.LastAnswer == OutcomeHistory.Result.Win; }
		}
		
		private void ApplyMistakeEffect(IInGameScoreMistakeEffect _effect)
		{			
			if (PlayerWonLastLevel)
			{				
				m_score *= _effect.ScoreMultiplier;
			}
			else
			{				
				m_score *= _effect.ScorePenalty;
			}
		}		
	}
}
