/*
 * Parses the context of the in-game score speed trait. It reads score_multiplier as a float into
 * an InGameScoreSpeedContext and lets ContextHelper.CheckAddCommon add the settings shared by all
 * contexts.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Resources;
  using Brimenex.Servercomm.Json;
  using Brimenex.ThirdParty.TinyJSON;
  using ValleRia.Logging;
  using TinyJSON;

  public class ContextParserInGameScoreEffect : IContextParser
  {
    public ContextParserInGameScoreEffect()
    {
    }
    public string GetAssociatedTrait()
    {
      return "in-game-score-speed";
    }
    public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
    {
      ProxyObject contextObj = _context as ProxyObject;
      // A missing multiplier is logged under this trait's name, and the method returns null, so no
      // context is built.
      if (!contextObj.HasKey("score_multiplier"))
      {
        ContextHelper.LogMissingField("score_multiplier", GetAssociatedTrait());
        return null;
      }
      Variant multiplierVar = contextObj["score_multiplier"];
      return ContextHelper.CheckAddCommon(new InGameScoreSpeedContext((float)multiplierVar), contextObj);
    }
  }
}
