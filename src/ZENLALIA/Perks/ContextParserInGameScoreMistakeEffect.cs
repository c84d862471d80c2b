/*
 * Parses the context of the in-game score mistake trait. It requires both score_multiplier and
 * score_penalty, converts each to a float, and builds an InGameScoreMistakeContext that
 * CheckAddCommon completes.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Resources;
  using Brimenex.Servercomm.Json;
  using Brimenex.ThirdParty.TinyJSON;
  using ValleRia.Logging;
  using TinyJSON;

  public class ContextParserInGameScoreMistakeEffect : IContextParser
  {
    public ContextParserInGameScoreMistakeEffect()
    {
    }
    public string GetAssociatedTrait()
    {
      return "in-game-score-mistake";
    }
    public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
    {
      ProxyObject contextObj = _context as ProxyObject;
      // Both keys are checked before any value is read. The first missing key is logged and null
      // is returned, so a context is never built from only one of the two values.
      if (!contextObj.HasKey("score_multiplier"))
      {
        ContextHelper.LogMissingField("score_multiplier", GetAssociatedTrait());
        return null;
      }
      if (!contextObj.HasKey("score_penalty"))
      {
        ContextHelper.LogMissingField("score_penalty", GetAssociatedTrait());
        return null;
      }
      Variant multiplierVar = contextObj["score_multiplier"];
      float penalty = (float)contextObj["score_penalty"];
      return ContextHelper.CheckAddCommon(new InGameScoreMistakeContext((float)multiplierVar, penalty), contextObj);
    }
  }
}
