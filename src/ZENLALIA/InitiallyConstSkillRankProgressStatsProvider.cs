/*
 * Wraps another IProgressStatsProvider and passes every member through to it unchanged except
 * GetMinigameSkillRank. That method first asks ZENLALIAMetrics how many times the minigame has
 * been played. It reports Beginner until that count reaches the threshold given at construction,
 * and after that it uses the wrapped provider's rank.
 */
using ZENLALIA.Content;
using ValleRia;

namespace ZENLALIA
{
    /// <summary>
    /// This progress stats provider allows the skillRank to initialize at Beginner when adquiring
    /// the first work.
    /// </summary>
    public class InitiallyConstSkillRankProgressStatsProvider : IProgressStatsProvider
    {
        IProgressStatsProvider m_internalProvider;
        int m_minGamesPlayedForSkillRank;

        public InitiallyConstSkillRankProgressStatsProvider(IProgressStatsProvider _internalProvider, int _minGamesPlayedForSkillRank)
        {
            m_internalProvider = _internalProvider;
            m_minGamesPlayedForSkillRank = _minGamesPlayedForSkillRank;
        }

        public int Level
        {
            get { return m_internalProvider.Level; }
        }

        public int MaxLevel
        {
            get { return m_internalProvider.MaxLevel; }
        }

        public int XP
        {
            get { return m_internalProvider.XP; }
        }

        public int GetMinigameSkillIndex(string _minigame)
        {
            return m_internalProvider.GetMinigameSkillIndex(_minigame);
        }

        public int GetCategorySkillIndex(string _category)
        {
            return m_internalProvider.GetCategorySkillIndex(_category);
        }

        public int GetOverallPerformanceIndex()
        {
            return m_internalProvider.GetOverallPerformanceIndex();
        }

        public SkillRank GetMinigameSkillRank(string _minigame)
        {
            // Example with a threshold of 3: after 0, 1 or 2 games the rank is Beginner, and from
            // the third game on the wrapped provider decides. A threshold of 0 never forces
            // Beginner for a non-negative count.
            if (ZENLALIAMetrics.Instance.GetGamesPlayed(_minigame) < m_minGamesPlayedForSkillRank)
            {
                return SkillRank.Beginner;
            }
            return m_internalProvider.GetMinigameSkillRank(_minigame);
        }
    }
}
