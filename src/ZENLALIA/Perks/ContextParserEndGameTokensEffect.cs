/*
 * Parses end-game token perks, reading the multiplier from token_multiplier.
 */
namespace ZENLALIA.Perks
{
  public class ContextParserEndGameTokensEffect : AbstractContextParserEndGameEffect
  {
    public ContextParserEndGameTokensEffect()
      : base("end-game-tokens", "token_multiplier")
    {
    }
  }
}
