/*
 * Wraps another difficulty percent provider and passes everything through except the ending
 * factor. Until three games have been played in this version, the ending factor is multiplied by a
 * runtime variable. That variable is read again on every call and defaults to 1.0.
 */
using Brimenex.Core;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZENLALIA
{
    /// <summary>
    /// Performs arithmetic to get the starting and max difficulty factors according to the
    /// number of games played up to the current moment.
    /// </summary>
    public class TimesPlayedBasedSkllRankDifficultyDecorator : ISkillRankDifficultyPercentProvider
    {
        ISkillRankDifficultyPercentProvider m_provider;
        IHistoricalMetricsProvider m_metricsProvider;

        public TimesPlayedBasedSkllRankDifficultyDecorator(ISkillRankDifficultyPercentProvider _provider, IHistoricalMetricsProvider _metricsProvider)
        {
            m_provider = _provider;
            m_metricsProvider = _metricsProvider;
        }

        public float GetStartingDifficultyFactor(SkillRank _rank)
        {
            return m_provider.GetStartingDifficultyFactor(_rank);
        }

        public float GetEndingDifficultyFactor(SkillRank _rank)
        {
            float original = m_provider.GetEndingDifficultyFactor(_rank);
            // Example: an ending factor of 0.8 with a multiplier of 0.5 gives 0.4 while fewer than
            // three games have been counted. From the third game on, 0.8 is returned unchanged.
            if (m_metricsProvider.GetTimesPlayedAnyMinigameInThisVersion() >= 3)
            {
                return original;
            }

            return original * FirstGamesFactor;
        }

        public IList<float> Thresholds
        {
            get { return m_provider.Thresholds; }
        }

        public IList<float> StartingFactors
        {
            get { return m_provider.StartingFactors; }
        }

        public IList<float> EndingFactors
        {
            get { return m_provider.EndingFactors; }
        }

        private float FirstGamesFactor
        {
            // The value is parsed with the invariant culture, so a decimal point reads the same
            // under any device locale. A non-numeric value makes Convert.ToSingle throw.
            get { return Convert.ToSingle(Luminus.Instance.GetRuntimeEnvironmentVar("skill_rank_first_games_difficulty_multiplier", "1.0"), CultureInfo.InvariantCulture); }
        }
    }
}
