/*
 * Holds one minigame's inputs for the weighting heuristics: its ID, its category skill index, its
 * desire ratio (exposed as MinigameSatisfactionIndex) and its last-played session offset. All are
 * fixed at construction except the offset, which can be reset to zero.
 */
namespace ZENLALIA.Content.Personalization
{
    public class MiniGameCurrentInfo
    {
        string m_gameID;
        float m_catSkillPercent;
        /// <summary>
        /// Session offset: 1 is the latest recorded session, and int.MaxValue means the game was
        /// not found in the recorded sessions.
        /// </summary>
        int m_lastPlayedSessionCount;
        float m_minigameDesireRatio;

        public MiniGameCurrentInfo(string _gameID, float _catSkillPercent, float _minigameDesireRatio, int _lastPlayedSessionOffset)
        {
            m_gameID = _gameID;
            m_catSkillPercent = _catSkillPercent;
            m_minigameDesireRatio = _minigameDesireRatio;
            m_lastPlayedSessionCount = _lastPlayedSessionOffset;
        }

        /// <summary>
        /// An offset of 0 makes LastPlayedHeuristic return without adding any weight.
        /// </summary>
        public void HandleMinigameJustIncludedInCurrentSession()
        {
            m_lastPlayedSessionCount = 0;
        }

        public void HandleNewSession()
        {}

        public string GameID
        {
            get
            {
                return m_gameID;
            }
        }

        public float CategorySkillIndex
        {
            get
            {
                return m_catSkillPercent;
            }
        }

        public float MinigameSatisfactionIndex
        {
            get
            {
                return m_minigameDesireRatio;
            }
        }

        public int MinigameLastPlayedSessionCount
        {
            get
            {
                return m_lastPlayedSessionCount;
            }
        }
    }
}
