/*
 * Computes end-of-level and end-of-session bonus lists from game stats and the star-milestone
 * config read from IGameCoreVarProvider. Each public Calculate method collects the non-null
 * results of the individual bonus methods and passes the list through BonusUtils.NormalizeBonuses.
 * The only state kept across calls is m_rewardedStars, so a star count earns its milestone bonus
 * once until Reset clears it. The insane-round bonus and the streak bonus are both scaled from the
 * last milestone entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Logging;
using ZENLALIA;

public class BonusCalculator
{
    /// <summary>
    /// Star counts already paid out since the last Reset; CalculateStarBonus checks it so the same
    /// milestone is not paid twice.
    /// </summary>
    private IList<int> m_rewardedStars;
    private IGameCoreVarProvider m_varProvider;
    private TimeMode m_timeMode;
    /// <summary>
    /// Star milestone configs, indexed by star count minus one; the last entry also supplies the
    /// insane base time and the streak target.
    /// </summary>
    private IList<StarBonusConfig> m_milestones;

    public BonusCalculator(IGameCoreVarProvider _provider, TimeMode _timeMode)
    {
        m_timeMode = _timeMode;
        m_rewardedStars = new List<int>();

        m_varProvider = _provider;
        m_milestones = m_varProvider.StarBonuses;
    }

    /// <summary>
    /// Call when a new run starts so star milestones can be rewarded again.
    /// </summary>
    public void Reset()
    {
        m_rewardedStars.Clear();
    }

    #region Streak helper

    /// <summary>
    /// Returns zero, one or two entries, with the star bonus before the insane bonus.
    /// </summary>
    public IList<BonusParams> CalculateLevelBonus(IImmutableGameStats _stats)
    {
        List<BonusParams> result = new List<BonusParams>();

        BonusParams starBonus = CalculateStarBonus(_stats);
        if (starBonus != null)
        {
            result.Add(starBonus);
        }

        BonusParams insaneBonus = CalculateInsaneBonus(_stats);
        if (insaneBonus != null)
        {
            result.Add(insaneBonus);
        }
        BonusUtils.NormalizeBonuses(result, m_timeMode);
        return result;
    }

    /// <summary>
    /// Order is flawless, streak, perk; the streak and perk methods never return null, so the list
    /// holds at least two entries.
    /// </summary>
    public IList<BonusParams> CalculateSessionBonus(IImmutableGameStats _stats, PlaySessionMode _sessionMode)
    {
        List<BonusParams> result = new List<BonusParams>();

        BonusParams flawlessBonus = CalculateFlawlessBonus(_stats);
        if (flawlessBonus != null)
        {
            result.Add(flawlessBonus);
        }

        BonusParams streakBonus = CalculateStreakBonus(_stats);
        if (streakBonus != null)
        {
            result.Add(streakBonus);
        }

        BonusParams perkBonus = CalculatePerkBonus(_stats, _sessionMode);
        if (perkBonus != null)
        {
            result.Add(perkBonus);
        }
        BonusUtils.NormalizeBonuses(result, m_timeMode);
        return result;
    }

    /// <summary>
    /// Pays the milestone for the current star count once. Example: StarsComplete 2, not yet
    /// rewarded, gives m_milestones[1]'s bonus and records 2; a second call with 2 returns null.
    /// </summary>
    private BonusParams CalculateStarBonus(IImmutableGameStats _stats)
    {
        int lastCompleteStar = _stats.StarsComplete;
        if (lastCompleteStar <= 0)
        {
            return null;
        }
        if (m_rewardedStars.Contains(lastCompleteStar))
        {
            return null;
        }
        m_rewardedStars.Add(lastCompleteStar);
        StarBonusConfig bonusConfig = m_milestones[lastCompleteStar - 1]; //Zero based index
        return GetUpdateBonusForLevel(bonusConfig.Bonus, _stats);
    }

    /// <summary>
    /// Scales the last milestone's time bonus by a per-game factor. The first insane round uses the
    /// first-round factor. Later rounds square the decay once per extra round. Example: decay 0.5
    /// in the third insane round goes 0.5 -&gt; 0.25 -&gt; 0.0625, then is multiplied by the
    /// subsequent factor.
    /// </summary>
    private BonusParams CalculateInsaneBonus(IImmutableGameStats _stats)
    {
        int timesInsane = _stats.InsaneRoundsReached;
        if (timesInsane <= 0)
        {
            return null;
        }

        float bonusDecay = m_varProvider.InsaneRoundTimeBonusDecay;
        int lastLevel = m_milestones.Count - 1;
        TimeSpan baseBonus = m_milestones[lastLevel].Bonus.Reward.TimeBonus;
        // Duration makes the base time non-negative before it is scaled.
        baseBonus = baseBonus.Duration();
        TimeSpan newTime;
        if (timesInsane == 1)
        {
            float factor = m_varProvider.GetFirstInsaneRoundTimeBonusFactor(_stats.GameID);
            newTime = TimeSpan.FromSeconds(baseBonus.TotalSeconds * factor);
        }
        else
        {
            for (int i = 1; i < timesInsane; ++i)
            {
                bonusDecay *= bonusDecay;
            }

            bonusDecay *= m_varProvider.GetSubsequentInsaneRoundTimeBonusFactor(_stats.GameID);
            newTime = TimeSpan.FromSeconds(baseBonus.TotalSeconds * bonusDecay);
        }

        Logger.Info("Bonus time for insane: " + newTime.TotalSeconds + " sec");

        var newBonus = new Bonus(newTime);
        return new BonusParams(newBonus, BonusType.Insane);
    }

    /// <summary>
    /// At the top star count outside an insane round, returns a new BonusParams with zero time
    /// bonus but the same score bonus and type; otherwise the milestone bonus is returned as is.
    /// </summary>
    private BonusParams GetUpdateBonusForLevel(BonusParams _bonus, IImmutableGameStats _stats)
    {
        int maximumStars = m_varProvider.StarBonuses.Count;
        if (_stats.StarsComplete == maximumStars && !_stats.InsaneRound)
        {
            return new BonusParams(new Bonus(TimeSpan.Zero, _bonus.Reward.ScoreBonus), _bonus.Type);
        }
        return _bonus;
    }

    /// <summary>
    /// Feeds the ratio of the longest positive streak to the last milestone's CorrectLevelIndex
    /// into a SineIn interpolation, scales MaxStreakBonusScore by it and truncates to int. Always
    /// returns a bonus, possibly with zero score.
    /// </summary>
    private BonusParams CalculateStreakBonus(IImmutableGameStats _stats)
    {
        int streaks = _stats.LongestPositiveStreak;
        int lastLevel = m_milestones.Count - 1;
        int maxCorrect = m_milestones[lastLevel].CorrectLevelIndex;

        float lerpFactor = Interpolation.Interpolate(0, 1, 1, streaks / (float)maxCorrect, Interpolation.type.SineIn);
        int bonusScore = (int)(m_varProvider.MaxStreakBonusScore * lerpFactor);

        return new BonusParams(new Bonus(bonusScore), BonusType.SessionStreak);
    }

    /// <summary>
    /// Only for flawless sessions. The score is multiplied by the base percent, the minigame
    /// flawless percent and the per-star base raised to FlawlessExponent, then truncated to int.
    /// The per-star lookup expects StarsComplete of at least one.
    /// </summary>
    private BonusParams CalculateFlawlessBonus(IImmutableGameStats _stats)
    {
        if (!_stats.Flawless)
        {
            return null;
        }

        float baseBonus = m_varProvider.BaseFlawlessRewardPercent;
        float averageFlawless = m_varProvider.AverageFlawlessPercent;
        float gameFlawless = m_varProvider.MinigameFlawlessPercent;
        float flawlessRand = m_varProvider.FlawlessBasePerStar[_stats.StarsComplete - 1]; //stars are one based, the list is zero based
		float flawlessExp = m_varProvider.FlawlessExponent;

        double bonusScore = _stats.Score * baseBonus * gameFlawless * Math.Pow(flawlessRand, flawlessExp);

        return new BonusParams(new Bonus((int)bonusScore), BonusType.SessionFlawless);
    }

    /// <summary>
    /// Lets the perk helper adjust a copy of the score by ref, and the bonus is the difference.
    /// With no active perk effect this is a zero bonus, not null.
    /// </summary>
    private BonusParams CalculatePerkBonus(IImmutableGameStats _stats, PlaySessionMode _sessionMode)
    {
        int initialScore = _stats.Score;
        int newScore = initialScore;
        EffectExecutor.UpdateMinigameScore(_stats.GameID, _sessionMode, ref newScore);
        return new BonusParams(new Bonus(newScore - initialScore), BonusType.SessionPerk);
    }

    #endregion

    /// <summary>
    /// Resolved from the service registry on every access, not cached.
    /// </summary>
    private ZENLALIA.Perks.IPerkEffectExecutionHelper EffectExecutor
    {
        get { return ValleRia.Application.ServicesByType.GetService<ZENLALIA.Perks.IPerkEffectExecutionHelper>(); }
    }
}

public static class BonusUtils
{
    /// <summary>
    /// Applies NormalizeBonus to every entry, changing each entry's Reward rather than building new
    /// entries.
    /// </summary>
    public static void NormalizeBonuses(IEnumerable<BonusParams> _params, TimeMode _timeMode)
    {
        foreach (var param in _params)
        {
            NormalizeBonus(param, _timeMode);
        }
    }

    public static void NormalizeBonus(BonusParams _params, TimeMode _timeMode)
    {
        // Timed mode drops the move bonus and untimed mode drops the time bonus. This matches
        // how the level and session methods call it.
        if (_timeMode == TimeMode.Timed)
        {
            _params.Reward.MovesBonus = 0;
        }
        else
        {
            _params.Reward.TimeBonus = TimeSpan.Zero;
        }
    }
}
