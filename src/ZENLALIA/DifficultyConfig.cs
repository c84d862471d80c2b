/*
 * Bundles the difficulty settings handed to a minigame. DifficultyModeConfig carries the timed
 * flag and the starting insanity level, and DifficultyConfig combines it with a level-range
 * provider and a skill rank. Level queries are forwarded to the provider on each read, mode
 * queries come from the mode config, and the rank is returned as stored. Because DifficultyConfig
 * also implements IMinigameLevelRangeProvider, it can be passed wherever a range provider is
 * expected.
 */
using Brimenex.Core;

namespace ZENLALIA
{
    /// <summary>
    /// Helpdata for <see cref="DifficultyConfig"/>
    /// </summary>
    public class DifficultyModeConfig
    {
        public readonly bool Timed;
        public readonly InsanityLevel StartingInsanityLevel;

        public DifficultyModeConfig(bool _timed, InsanityLevel _startingInsanityLevel)
        {
            Timed = _timed;
            StartingInsanityLevel = _startingInsanityLevel;
        }
    }

    /// <summary>
    /// Gathers difficulty information that should be passed to a game
    /// </summary>
    public class DifficultyConfig : IDifficultyConfig, IMinigameLevelRangeProvider
    {
        private IMinigameLevelRangeProvider m_startingLevelProvider;
        private DifficultyModeConfig m_modeConfig;
        private SkillRank m_skillRank;

        /// <summary>
        /// Arguments are stored without checks; a null provider or mode config fails only when a
        /// property that forwards to it is read.
        /// </summary>
        public DifficultyConfig(IMinigameLevelRangeProvider _provider, DifficultyModeConfig _config, SkillRank _skillRank)
        {
            m_startingLevelProvider = _provider;
            m_modeConfig = _config;
            m_skillRank = _skillRank;
        }

        public int StartingDifficultyLevel
        {
            get
            {
                return m_startingLevelProvider.StartingDifficultyLevel;
            }
        }

        public int MaxDifficultyLevel
        {
            get
            {
                return m_startingLevelProvider.MaxDifficultyLevel;
            }
        }

        public int TotalLevelsToReachMaxDifficulty
        {
            get
            {
                return m_startingLevelProvider.TotalLevelsToReachMaxDifficulty;
            }
        }

        public bool IsTimed()
        {
            return m_modeConfig.Timed;
        }

        public InsanityLevel InitialInsanityLevel
        {
            get
            {
                return m_modeConfig.StartingInsanityLevel;
            }
        }

        public SkillRank DifficultySkillRank
        {
            get
            {
                return m_skillRank;
            }
        }
    }
}
