/*
 * Base for providers that map a skill rank to difficulty factors. Subclasses supply the three
 * float lists, and both getters turn the rank into an index with SkillRankUtils.GetRankValue
 * before reading that entry.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public abstract class AbstractSkillRankDifficultyPercentProvider : ISkillRankDifficultyPercentProvider
    {
        public abstract IList<float> Thresholds { get; }

        public abstract IList<float> StartingFactors { get; }

        public abstract IList<float> EndingFactors { get; }

        public float GetStartingDifficultyFactor(SkillRank _rank)
        {
            int rankValue = SkillRankUtils.GetRankValue(_rank);
            // The list needs an entry at every rank value; an index past its end throws.
            return StartingFactors[rankValue];
        }

        public float GetEndingDifficultyFactor(SkillRank _rank)
        {
            int rankValue = SkillRankUtils.GetRankValue(_rank);
            return EndingFactors[rankValue];
        }
    }
}
