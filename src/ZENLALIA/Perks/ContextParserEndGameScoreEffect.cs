/*
 * Parses end-game score perks, reading the multiplier from score_multiplier.
 */
namespace ZENLALIA.Perks
{
  public class ContextParserEndGameScoreEffect : AbstractContextParserEndGameEffect
  {
    public ContextParserEndGameScoreEffect()
      : base("end-game-score", "score_multiplier")
    {
    }
  }
}
