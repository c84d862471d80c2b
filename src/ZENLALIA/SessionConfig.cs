/*
 * Immutable holder for a session's difficulty type and play session mode. Both values are set once
 * in the constructor, are not validated, and are only exposed through read-only properties.
 */
namespace ZENLALIA
{
    /// <summary>
    /// Class that holds parameters for the game sessions.
    /// </summary>
    public class SessionConfig
    {
        private PlayDifficultyType m_difficultyType;
        private PlaySessionMode m_playSessionMode;

        public SessionConfig(PlayDifficultyType _difficultyType, PlaySessionMode _playSessionMode)
        {
            m_difficultyType = _difficultyType;
            m_playSessionMode = _playSessionMode;
        }

        public PlayDifficultyType DifficultyType
        {
            get { return m_difficultyType; }
        }

        public PlaySessionMode SessionMode
        {
            get { return m_playSessionMode; }
        }
    }

}
