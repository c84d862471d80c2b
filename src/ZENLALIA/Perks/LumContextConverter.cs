/*
 * Groups perk resources into one PerkBuilder per perk id and fills each builder with effects at
 * the resource's rank. ProcessPerkResource splits the resource name into id and rank. It then
 * tests each trait in PerkConsts.AllTraits against the resource and, for each trait present, asks
 * the resource for the typed context parsed for that trait. The effect wrapped by that context is
 * added to the builder. Builders persist across calls, so one instance gathers a whole pass, and
 * AllBuilders returns what was gathered.
 */
namespace ZENLALIA.Perks
{
  using Brimenex.Resources;
  using ValleRia.Logging;
  using ValleRia.Utils;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class LumContextConverter
  {
    public LumContextConverter()
    {
      m_builders = new Dictionary<string, PerkBuilder>();
      m_allTraits = PerkConsts.AllTraits;
    }
    public void ProcessPerkResource(GameResource _resource)
    {
      // A resource named X_2 gives id X and rank 2, and a name with no underscore part gives rank
      // 1. Every rank of X therefore lands in the same builder.
      IPair<string, int> pair = PerkUtils.ParseNameAndRank(_resource.Name);
      string perkID = pair.First;
      int perkRank = pair.Second;
      PerkBuilder builder = GetBuilder(perkID);
      // Only listed traits are tried, so CreateEffect's first throw is reached only for a listed
      // trait without a branch, and its final throw is not reached from here.
      foreach (string trait in m_allTraits)
      {
        if (!_resource.HasTrait(trait))
        {
          continue;
        }
        AddPerkEffect(builder, _resource, trait, perkRank);
      }
      // This runs for every resource, including one that carries none of the traits, so its
      // availability still updates the builder.
      builder.UpdateAvailabilityLevel(_resource);
    }
    public IList<PerkBuilder> AllBuilders
    {
      get
      {
        // The order follows the dictionary's enumeration order, which Dictionary does not
        // guarantee.
        return m_builders.ToList().ConvertAll(item => item.Value);
      }
    }
    private void AddPerkEffect(PerkBuilder _builder, GameResource _resource, string _trait, int _perkRank)
    {
      AbstractPerkEffect effect = CreateEffect(_resource, _trait);
      // A null effect is skipped without a log entry. It comes either from a missing context or
      // from a context that wraps a different effect type.
      if (effect != null)
      {
        _builder.AddEffect(_perkRank, effect);
        Logger.Debug("Created new perk effect <b><color=#000000>'" + _resource.Name + "'</color></b> context=" + _resource.GetContextFull() + " trait=" + _trait + " --> effect=<color=#000000>" + effect + "</color>, rank=" + _perkRank, null);
      }
    }
    private PerkBuilder GetBuilder(string _perkID)
    {
      PerkBuilder builder;
      if (!m_builders.TryGetValue(_perkID, out builder))
      {
        builder = new PerkBuilder(_perkID);
        m_builders.Add(_perkID, builder);
      }
      return builder;
    }
    private AbstractPerkEffect CreateEffect(GameResource _resource, string _trait)
    {
      // Each branch pairs a trait with the context class its parser produced and the effect type
      // that context holds. The three end-game traits share EndGameEffectContext and differ only
      // in the effect type requested, so GetEffect returns null when the types do not match.
      if (_trait == "in-game-score-speed")
      {
        InGameScoreSpeedContext context = _resource.GetContext<InGameScoreSpeedContext>(_trait);
        return context != null ? context.GetEffect<InGameScoreSpeedEffect>() : null;
      }
      else if (_trait == "in-game-score-mistake")
      {
        InGameScoreMistakeContext context = _resource.GetContext<InGameScoreMistakeContext>(_trait);
        return context != null ? context.GetEffect<InGameScoreMistakeEffect>() : null;
      }
      else if (_trait == "end-game-score")
      {
        EndGameEffectContext context = _resource.GetContext<EndGameEffectContext>(_trait);
        return context != null ? context.GetEffect<EndGameScoreEffect>() : null;
      }
      else if (_trait == "end-game-xp")
      {
        EndGameEffectContext context = _resource.GetContext<EndGameEffectContext>(_trait);
        return context != null ? context.GetEffect<EndGameXPEffect>() : null;
      }
      else if (_trait == "end-game-tokens")
      {
        EndGameEffectContext context = _resource.GetContext<EndGameEffectContext>(_trait);
        return context != null ? context.GetEffect<EndGameTokensEffect>() : null;
      }
      else if (_trait == "mistake-save")
      {
        MistakeSaveContext context = _resource.GetContext<MistakeSaveContext>(_trait);
        return context != null ? context.GetEffect<MistakeSaveEffect>() : null;
      }
      else if (_trait == "time-extension-end")
      {
        TimeExtensionEndContext context = _resource.GetContext<TimeExtensionEndContext>(_trait);
        return context != null ? context.GetEffect<TimeExtensionEndEffect>() : null;
      }
      else if (_trait == "time-extension-start")
      {
        TimeExtensionStartContext context = _resource.GetContext<TimeExtensionStartContext>(_trait);
        return context != null ? context.GetEffect<TimeExtensionStartEffect>() : null;
      }
      else if (_trait == "energy-refill-best-score")
      {
        EnergyRefillContext context = _resource.GetContext<EnergyRefillContext>(_trait);
        return context != null ? context.GetEffect<EnergyRefillEffect>() : null;
      }
      else if (_trait == "extra-moves-end")
      {
        ExtraMovesEndContext context = _resource.GetContext<ExtraMovesEndContext>(_trait);
        return context != null ? context.GetEffect<ExtraMovesEffect>() : null;
      }
      else if (m_allTraits.Contains(_trait))
      {
        throw new ArgumentException("Trait '" + _trait + "' is inside the AllTraits list, but there is no condition that checks for it and creates its corresponding effect.");
      }
      throw new ArgumentException("Trait '" + _trait + "' should be added to the AllTraits list, otherwise we cannot create its corresponding effect.");
    }
    /// <summary>
    /// Keyed by perk id. One builder collects every rank of that perk across all processed
    /// resources.
    /// </summary>
    private IDictionary<string, PerkBuilder> m_builders;
    private IList<string> m_allTraits;
  }
}
