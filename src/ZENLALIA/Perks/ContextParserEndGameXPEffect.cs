/*
 * Parses end-game XP perks, reading the multiplier from xp_multiplier.
 */
namespace ZENLALIA.Perks
{
  public class ContextParserEndGameXPEffect : AbstractContextParserEndGameEffect
  {
    public ContextParserEndGameXPEffect()
      : base("end-game-xp", "xp_multiplier")
    {
    }
  }
}
