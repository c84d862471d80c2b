/*
 * Binds the shared end-game multiplier logic to the end-game XP trait.
 */
namespace ZENLALIA.Perks
{	
	public class EndGameXPExecutor : AbstractEndGameExecutor
	{
        public EndGameXPExecutor() : base (PerkConsts.END_GAME_XP_TRAIT)
        {
        }
	}
}
