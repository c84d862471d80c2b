/*
 * Binds the shared end-game multiplier logic to the end-game tokens trait.
 */
using ZENLALIA;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class EndGameTokensExecutor : AbstractEndGameExecutor
	{
        public EndGameTokensExecutor() : base(PerkConsts.END_GAME_TOKENS_TRAIT)
		{
		}
	}
}
