/*
 * Lets a resource context carry one perk effect. Every setter, getter and the serializer here
 * reads or writes fields of the wrapped effect, so a subclass must call SetEffect before any of
 * them is used. The mode lists and the random-use filter live on the effect, so the context and
 * the effect that GetEffect returns share them. CreateSerializationData writes those settings into
 * the caller's dictionary and wraps it.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Resources;
  using ValleRia.Logging;
  using ValleRia.Serialization;
  using System.Collections.Generic;

  public abstract class AbstractEffectContext : AbstractResourceContextInfo, IEffect
  {
    public AbstractEffectContext(string _traitID)
      : base(_traitID)
    {
    }
    public void SetPlaySessionModes(IList<PlaySessionMode> _modes)
    {
      m_effect.SupportedPlaySessionModes = _modes;
    }
    public void SetEnergyModes(IList<EnergyConsumptionMode> _modes)
    {
      m_effect.SupportedEnergyModes = _modes;
    }
    public void SetTimeModes(IList<TimeMode> _modes)
    {
      m_effect.SupportedTimeModes = _modes;
    }
    protected void SetEffect(AbstractPerkEffect _effect)
    {
      m_effect = _effect;
    }
    /// <summary>
    /// The as-cast yields null when the wrapped effect is not a T. LumContextConverter asks each
    /// context for the one effect type that matches its trait.
    /// </summary>
    public T GetEffect<T>() where T : AbstractPerkEffect
    {
      return m_effect as T;
    }
    public void SetRandomUseFilter(IRandomUseFilter _randomUse)
    {
      m_effect.RandomUse = _randomUse;
    }
    /// <summary>
    /// Dictionary.Add throws if the caller already put any of these keys in. The odds entry is
    /// written only when a filter is set, while the three mode lists are written every time, each
    /// joined with commas.
    /// </summary>
    public SerializationData CreateSerializationData(IDictionary<string, object> _dic)
    {
      if (m_effect.RandomUse != null)
      {
        _dic.Add("odds", m_effect.RandomUse.Serialize());
      }
      _dic.Add("play_session_modes", PerkUtils.SerializePlaySessionModes(SupportedPlaySessionModes));
      _dic.Add("energy_modes", PerkUtils.SerializeEnergyModes(SupportedEnergyModes));
      _dic.Add("time_modes", PerkUtils.SerializeTimeModes(SupportedTimeModes));
      return new SerializationData(_dic);
    }

    public IRandomUseFilter RandomUse
    {
      get
      {
        return m_effect.RandomUse;
      }
    }
    public IList<PlaySessionMode> SupportedPlaySessionModes
    {
      get
      {
        return m_effect.SupportedPlaySessionModes;
      }
    }
    public IList<EnergyConsumptionMode> SupportedEnergyModes
    {
      get
      {
        return m_effect.SupportedEnergyModes;
      }
    }
    public IList<TimeMode> SupportedTimeModes
    {
      get
      {
        return m_effect.SupportedTimeModes;
      }
    }
    private AbstractPerkEffect m_effect;
  }
}
