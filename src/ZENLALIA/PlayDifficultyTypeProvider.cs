/*
 * Stores the chosen play difficulty type as an int under a fixed key. Until a value has been
 * stored, it reports SkillBased.
 */
using ValleRia;
using ValleRia.PersistentStorage;
using Application = ValleRia.Application;

namespace ZENLALIA
{
    public class PlayDifficultyTypeProvider : IPlayDifficultyTypeProvider
    {
        const string m_difficultyKey = "play_difficulty_type";
        IPersistentStorage m_storage;

        public PlayDifficultyTypeProvider(IPersistentStorage _storage)
        {
            m_storage = _storage;
        }

        public PlayDifficultyType CurrentPlayDifficultyType
        {
            get
            {
                if (!m_storage.Exists(m_difficultyKey))
                {
                    return PlayDifficultyType.SkillBased;
                }

                return (PlayDifficultyType)m_storage.Get<int>(m_difficultyKey);
            }
            set
            {
                // Setting the value also updates the active session's difficulty when a session
                // info service is registered, except during a daily boost, whose difficulty is
                // left as it is. The value is written to storage in every case.
                var service = Application.ServicesByType.GetService<IPlaySessionInfoProvider>();
                if (service != null && service.SessionMode != PlaySessionMode.DailyBoost)
                {
                    service.DifficultyType = value;
                }

                m_storage.Set(m_difficultyKey, (int)value);
            }
        }
    }
}
