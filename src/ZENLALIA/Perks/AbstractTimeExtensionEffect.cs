/*
 * Defines perk effects that add a fixed TimeSpan bonus. The base stores the bonus and always
 * reports Minigame as the area of application. The two subclasses differ only in the effect type
 * string they pass up, one for the start of play and one for the end.
 */
namespace ZENLALIA.Perks
{
  using System;

  public abstract class AbstractTimeExtensionEffect : AbstractPerkEffect, ITimeExtensionEffect, IEffect
  {
    public AbstractTimeExtensionEffect(string _effectType, TimeSpan _timeBonus)
      : base(_effectType)
    {
      this.m_timeBonus = _timeBonus;
    }

    public override AreaOfEffectApplication AreaOfApplication
    {
      get
      {
        return AreaOfEffectApplication.Minigame;
      }
    }

    public TimeSpan TimeBonus
    {
      get
      {
        return m_timeBonus;
      }
    }

    private TimeSpan m_timeBonus;
  }

  public class TimeExtensionEndEffect : AbstractTimeExtensionEffect
  {
    public TimeExtensionEndEffect(TimeSpan _timeBonus)
      : base("time-extension-end", _timeBonus)
    {
    }
  }

  public class TimeExtensionStartEffect : AbstractTimeExtensionEffect
  {
    public TimeExtensionStartEffect(TimeSpan _timeBonus)
      : base("time-extension-start", _timeBonus)
    {
    }
  }
}
