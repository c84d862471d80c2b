/*
 * Wraps another random-use result provider and forwards calls to it. The exception is the
 * TimeExtraSecondsEnd perk, which is reported as Allowed while the tutorial metric still reads 0.
 * Using that perk writes 1 to the metric, and after that, lookups for it fall through to the
 * wrapped provider. The flag lives in the game metrics service rather than in this object, so
 * HandlePlaySessionStart, which only clears the wrapped provider, does not reset it.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Core;
  using System.Collections.Generic;

  public class ForceSlothOnceDecorator : IRandomUseResultProvider
  {
    public ForceSlothOnceDecorator(IRandomUseResultProvider _provider)
    {
      m_provider = _provider;
    }
    public void HandlePlaySessionStart()
    {
      Clear();
    }
    public void HandleEffectRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect, RandomUseCalcResult _randomUseResult)
    {
      m_provider.HandleEffectRandomUseResult(_minigame, _perkID, _effect, _randomUseResult);
    }
    /// <summary>
    /// Only TimeExtraSecondsEnd is recorded here, and this call is not passed on to the wrapped
    /// provider.
    /// </summary>
    public void HandlePerkEffectUsed(string _perkID, AbstractPerkEffect _effect)
    {
      if (_perkID == "TimeExtraSecondsEnd")
      {
        StoreSlothUsed();
      }
    }
    public void Clear()
    {
      m_provider.Clear();
    }

    public IDictionary<string, IList<PerkEffectRandomUse>> EndGameEffectsCalculatedInSession
    {
      get
      {
        return m_provider.EndGameEffectsCalculatedInSession;
      }
    }

    public RandomUseCalcResult GetStoredRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect)
    {
      if (ShouldForce(_perkID, _effect))
      {
        return RandomUseCalcResult.Allowed;
      }
      return m_provider.GetStoredRandomUseResult(_minigame, _perkID, _effect);
    }

    private bool ShouldForce(string _perkID, AbstractPerkEffect _effect)
    {
      if (_perkID != "TimeExtraSecondsEnd")
      {
        return false;
      }
      return FirstTimeSloth;
    }

    private bool FirstTimeSloth
    {
      get
      {
        // A metric that was never set defaults to 0, so a new player counts as first-time.
        return Luminus.Instance.GameMetricsMgr.GetMetric<int>(kMetricID, 0) == 0;
      }
    }

    private void StoreSlothUsed()
    {
      ZENLALIALumHelper.Instance.UpdateMetric(Brimenex.GameMetrics.MetricModifyAction.REPLACE, kMetricID, "1");
    }

    private const string kMetricID = "tut_perk_activated_in_game";
    private IRandomUseResultProvider m_provider;
  }
}
