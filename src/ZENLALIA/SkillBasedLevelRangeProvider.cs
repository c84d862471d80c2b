/*
 * Turns a skill rank into a range of difficulty levels for a minigame. It scales the game's max
 * progress by the rank's starting factor and by the next rank's ending factor. The range is
 * recomputed on every property read.
 */
using ValleRia.Utils;
using System;

namespace ZENLALIA
{
    public class SkillBasedLevelRangeProvider : IMinigameLevelRangeProvider
    {
        SkillRank m_skillRank;
        IGameCoreVarProvider m_varProvider;
        ISkillRankDifficultyPercentProvider m_difficultyProvider;

        public SkillBasedLevelRangeProvider(SkillRank _rank, IGameCoreVarProvider _varProvider, ISkillRankDifficultyPercentProvider _difficultyProvider)
        {
            m_skillRank = _rank;
            m_varProvider = _varProvider;
            m_difficultyProvider = _difficultyProvider;
        }

        public int StartingDifficultyLevel
        {
            get { return GetLevelRange(m_skillRank).First; }
        }

        public int MaxDifficultyLevel
        {
            get { return GetLevelRange(m_skillRank).Second; }
        }

        public int TotalLevelsToReachMaxDifficulty
        {
            get { return m_varProvider.MaxProgress; }
        }

        /// <summary>
        /// Example: with MaxProgress 40, a starting factor of 0.25 and a next-rank ending factor of
        /// 0.6, the range is 10 to 24. Math.Round rounds midpoints to even, and a product outside
        /// the Int16 range makes Convert.ToInt16 throw.
        /// </summary>
        private IPair<int, int> GetLevelRange(SkillRank _rank)
        {
            int maxProgress = m_varProvider.MaxProgress;

            float startingPct = m_difficultyProvider.GetStartingDifficultyFactor(_rank);
            float max = m_difficultyProvider.GetEndingDifficultyFactor(SkillRankUtils.GetNextRank(_rank));

            int start = Convert.ToInt16(Math.Round(maxProgress * startingPct));
            int end = Convert.ToInt16(Math.Round(maxProgress * max));

            return new Pair<int, int>(start, end);
        }
    }
}
