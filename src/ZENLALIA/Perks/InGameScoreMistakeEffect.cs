/*
 * Holds the two factors for the mistake score trait. InGameScoreExecutor multiplies the score by
 * ScoreMultiplier after a winning answer and by ScorePenalty otherwise, e.g. 100 × 0.5 = 50.
 */
namespace ZENLALIA.Perks
{
	public class InGameScoreMistakeEffect : AbstractPerkEffect, IInGameScoreMistakeEffect
	{
		private float m_scoreMulti;
		private float m_scorePenalty;

		public InGameScoreMistakeEffect(float _scoreMulti, float _scorePenalty) :
        base(PerkConsts.IN_GAME_SCORE_MISTAKE_TRAIT)
		{
			m_scoreMulti = _scoreMulti;
			m_scorePenalty = _scorePenalty;
		}
		
		public override AreaOfEffectApplication AreaOfApplication
		{
			get { return AreaOfEffectApplication.Minigame; }
		}

		public float ScoreMultiplier
		{
			get { return m_scoreMulti; }
		}
		
		public float ScorePenalty
		{
			get { return m_scorePenalty; }
		}
	}	
}
