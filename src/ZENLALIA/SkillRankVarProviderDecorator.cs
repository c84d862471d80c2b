/*
 * Wraps another game var provider and adjusts it by skill rank. The starting time is taken from a
 * per-rank array, and the star bonuses are capped at the number of stars allowed for the rank. The
 * correct-answer total is summed over that capped list, while the remaining values pass through to
 * the wrapped provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZENLALIA
{
    public class SkillRankVarProviderDecorator : AbstractVarProviderDecorator
    {
        private SkillRank m_skillRank;

        public SkillRankVarProviderDecorator(IGameCoreVarProvider _provider, SkillRank _skillRank)
            : base(_provider)
        {
            m_skillRank = _skillRank;
        }

        public override TimeSpan StartingDuration
        {
            get
            {
                int rank = (int)m_skillRank;
                // The rank's integer value indexes the array directly, so a rank past the array's
                // end throws.
                return TimeSpan.FromSeconds(Vars.i.GetIntArray("starting_time_per_rank")[rank]);
            }
        }

        public override int MaxProgress
        {
            get { return VarProvider.MaxProgress; }
        }

        public override IList<StarBonusConfig> StarBonuses
        {
            get
            {
                int starLimit = GetStarsPerRank(m_skillRank);
                var originalBonuses = VarProvider.StarBonuses;

                if (originalBonuses.Count <= starLimit)
                {
                    // When no cap applies, the wrapped provider's own list instance is returned.
                    return originalBonuses;
                }
                else
                {
                    int numItemsToRemove = originalBonuses.Count - starLimit;
                    var originalList = originalBonuses.ToList();
                    // Keeps only the first starLimit entries. For example, 5 bonuses with a limit
                    // of 3 remove entries 3 and 4.
                    originalList.RemoveRange(starLimit, numItemsToRemove);
                    return originalList;
                }
            }
        }

        public int TotalCorrectAnswersInternal
        {
            // Reads the wrapped provider directly, not the capped StarBonuses used by
            // TotalCorrectAnswersForLastStar.
            get { return VarProvider.TotalCorrectAnswersInternal; }
        }

        public override int TotalCorrectAnswersForLastStar
        {
            get { return StarBonuses.ToList().ConvertAll(item => item.CorrectLevelIndex).Sum(); }
        }

        private int GetStarsPerRank(SkillRank _rank)
        {
            return SkillRankUtils.GetTotalStarsForSkillRank(_rank);
        }
    }
}
