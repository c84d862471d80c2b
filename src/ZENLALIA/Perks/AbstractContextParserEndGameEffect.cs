/*
 * Turns a perk's JSON context object into an EndGameEffectContext. Each subclass fixes the trait
 * and the key that holds the multiplier. ParseContext reads the multiplier when the key is present
 * and wraps it, together with the trait and key, in the context. ContextHelper.CheckAddCommon then
 * completes that context from the same object.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Resources;
  using Brimenex.Servercomm.Json;
  using Brimenex.ThirdParty.TinyJSON;
  using ValleRia.Logging;
  using TinyJSON;

  public abstract class AbstractContextParserEndGameEffect : IContextParser
  {
    public AbstractContextParserEndGameEffect(string _trait, string _multiplierKey)
    {
      m_trait = _trait;
      m_multiplierKey = _multiplierKey;
    }
    public string GetAssociatedTrait()
    {
      return m_trait;
    }
    public AbstractResourceContextInfo ParseContext(Variant _context, string _resourceID = null)
    {
      ProxyObject contextObj = _context as ProxyObject;
      // This value stays as the multiplier when the key is absent. Unlike the in-game parsers,
      // which return null, this one still builds and returns a context.
      float multiplier = -10000f;
      if (contextObj.HasKey(m_multiplierKey))
      {
        multiplier = (float)(contextObj.GetValue(m_multiplierKey) as ProxyNumber);
        Logger.Debug(string.Format("Multiplier found: {0} for perk {1},contextKey={2}", multiplier, _resourceID, m_multiplierKey), null);
      }
      else
      {
        Logger.Debug(string.Format("No multiplier found for perk {0},contextKey={1}", _resourceID, m_multiplierKey), null);
      }
      return ContextHelper.CheckAddCommon(new EndGameEffectContext(multiplier, m_trait, m_multiplierKey), contextObj);
    }
    private string m_trait;
    private string m_multiplierKey;
  }
}
