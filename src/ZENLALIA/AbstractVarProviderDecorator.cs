/*
 * Wraps another IGameCoreVarProvider and forwards each value and method to it, so a subclass can
 * override only the values it changes. Subclasses reach the wrapped provider through VarProvider.
 * Forwarding members read the wrapped provider on every call rather than caching, so they always
 * reflect its current values. TotalCorrectAnswersForLastStar is the exception: it is computed from
 * this object's own StarBonuses through virtual dispatch, so a subclass that overrides StarBonuses
 * also changes this total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA
{
    public abstract class AbstractVarProviderDecorator : IGameCoreVarProvider
    {
        /// <summary>
        /// The wrapped provider. It is set once in the constructor and is the source for every
        /// forwarded member.
        /// </summary>
        private IGameCoreVarProvider m_provider;

        public AbstractVarProviderDecorator(IGameCoreVarProvider _provider)
        {
            m_provider = _provider;
        }

        protected IGameCoreVarProvider VarProvider { get { return m_provider; } }

        public virtual int MaxProgress { get { return m_provider.MaxProgress; } }

        public virtual IList<StarBonusConfig> StarBonuses { get { return m_provider.StarBonuses; } }

        /// <summary>
        /// Not virtual, so no decorator can change it. It is forwarded directly and, unlike the
        /// next property, is not derived from StarBonuses.
        /// </summary>
        public int TotalCorrectAnswersInternal => m_provider.TotalCorrectAnswersInternal;
        public virtual int TotalCorrectAnswersForLastStar
        {
            get
            {
                // Adds the CorrectLevelIndex of every bonus. For example, bonuses at indices 3 and
                // 5 give 8, and an empty list gives 0. Because StarBonuses is virtual, a subclass
                // override is what gets summed here.
                return StarBonuses.ToList().ConvertAll(item => item.CorrectLevelIndex).Sum();
            }
        }

        public virtual string Minigame { get { return m_provider.Minigame; } }

        public virtual TimeSpan EndingTimeWarningCritical { get { return m_provider.EndingTimeWarningCritical; } }

        public virtual TimeSpan EndingTimeWarningSoft { get { return m_provider.EndingTimeWarningSoft; } }

        public virtual int MaxInterrupts { get { return m_provider.MaxInterrupts; } }

        public virtual string Theme { get { return m_provider.Theme; } }

        public virtual TimeSpan StartingDuration { get { return m_provider.StartingDuration; } }

        public virtual int BacktrackAfterFails { get { return m_provider.BacktrackAfterFails; } }

        public virtual float PerfectSpeedFactor { get { return m_provider.PerfectSpeedFactor; } }

        public virtual float SpeedMultiplier { get { return m_provider.SpeedMultiplier; } }

        public virtual float MinimumScore { get { return m_provider.MinimumScore; } }

        public virtual float PenaltyReactionFactor { get { return m_provider.PenaltyReactionFactor; } }

        public virtual int MinStarsForFlawless { get { return m_provider.MinStarsForFlawless; } }

        public virtual int TotalStars { get { return m_provider.TotalStars; } }

        public virtual int MaxStarsInternal { get { return m_provider.MaxStarsInternal; } }

        public virtual int MaxInsaneRoundsInUntimedMode { get { return m_provider.MaxInsaneRoundsInUntimedMode; } }

        public virtual float MinigameFlawlessPercent { get { return m_provider.MinigameFlawlessPercent; } }

        public virtual float AverageFlawlessPercent { get { return m_provider.AverageFlawlessPercent; } }

        public virtual float BaseFlawlessRewardPercent { get { return m_provider.BaseFlawlessRewardPercent; } }

        public virtual float FlawlessExponent { get { return m_provider.FlawlessExponent; } }

        public virtual IList<float> FlawlessBasePerStar { get { return m_provider.FlawlessBasePerStar; } }

        public virtual int MaxStreakBonusScore { get { return m_provider.MaxStreakBonusScore; } }

        /// <summary>
        /// The game id is passed through unchanged; only an override can alter the factor.
        /// </summary>
        public virtual float GetFirstInsaneRoundTimeBonusFactor(string _gameID)
        {
            return m_provider.GetFirstInsaneRoundTimeBonusFactor(_gameID);
        }

        public virtual float GetSubsequentInsaneRoundTimeBonusFactor(string _gameID)
        {
            return m_provider.GetSubsequentInsaneRoundTimeBonusFactor(_gameID);
        }

        /// <summary>
        /// Forwarded as is, like the other timing values above.
        /// </summary>
        public virtual float InsaneRoundTimeBonusDecay { get { return m_provider.InsaneRoundTimeBonusDecay; } }
    }
}
