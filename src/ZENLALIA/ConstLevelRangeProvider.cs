/*
 * Serves a fixed level range: the three getters return the starting level, maximum level and total
 * level count exactly as passed to the constructor.
 */
namespace ZENLALIA
{
    /// <summary>
    /// A level range fixed at construction.
    /// </summary>
    public class ConstLevelRangeProvider : IMinigameLevelRangeProvider
    {
        private int m_startingLevel;
        private int m_maxLevel;
        private int m_totalLevels;

        /// <summary>
        /// The values are stored as given, without clamping or reordering, so a starting level
        /// above the maximum is kept as it is.
        /// </summary>
        public ConstLevelRangeProvider(int _startingLevel, int _maxLevel, int _totalLevels)
        {
            m_startingLevel = _startingLevel;
            m_maxLevel = _maxLevel;
            m_totalLevels = _totalLevels;
        }

        public int StartingDifficultyLevel
        {
            get { return m_startingLevel; }
        }

        public int MaxDifficultyLevel
        {
            get { return m_maxLevel; }
        }

        public int TotalLevelsToReachMaxDifficulty
        {
            get { return m_totalLevels; }
        }
    }
}
