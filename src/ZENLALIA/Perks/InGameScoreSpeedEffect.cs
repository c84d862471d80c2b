/*
 * Holds the factor InGameScoreExecutor applies to the score after a winning answer, when the speed
 * bonus factor is positive.
 */
namespace ZENLALIA.Perks
{
	public class InGameScoreSpeedEffect : AbstractPerkEffect, IInGameScoreSpeedEffect
	{
		private float m_scoreMulti;

		public InGameScoreSpeedEffect(float _scoreMulti) : base(PerkConsts.IN_GAME_SCORE_SPEED_TRAIT)
		{
			m_scoreMulti = _scoreMulti;
		}
		
		public override AreaOfEffectApplication AreaOfApplication
		{
			get { return AreaOfEffectApplication.Minigame; }
		}

		public float ScoreMultiplier
		{
			get { return m_scoreMulti; }
		}

	}	
}
