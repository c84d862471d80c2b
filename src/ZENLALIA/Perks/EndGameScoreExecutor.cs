/*
 * Binds the shared end-game multiplier logic to the end-game score trait.
 */
namespace ZENLALIA.Perks
{	
	public class EndGameScoreExecutor : AbstractEndGameExecutor
	{
        public EndGameScoreExecutor() : base(PerkConsts.END_GAME_SCORE_TRAIT)
        {
        }
	}
}
