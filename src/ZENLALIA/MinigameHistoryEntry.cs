/*
 * Holds one minigame's record within a history entry: its game ID, score, and difficulty skill
 * index and rank. All four values are settable, and OnePerDayCollectionFilter uses this to update
 * an earlier entry in place when it merges entries from the same day.
 */
using System.Collections.Generic;
using ValleRia.Serialization;


namespace ZENLALIA
{
    namespace History
    {
        public sealed class MinigameHistoryEntry : ISerializable
        {
            private string m_gameID;
            private int m_score;
            private int m_difficultySkillIndex;
            private SkillRank m_difficultySkillRank;


            /// <summary>
            /// JSONUnserializer passes -1 here for an absent score or skill index.
            /// </summary>
            public MinigameHistoryEntry(string _gameID, int _score, int _skillIndex, SkillRank _rank)
            {
                m_gameID = _gameID;
                m_score = _score;
                m_difficultySkillIndex = _skillIndex;
                m_difficultySkillRank = _rank;
            }


            public string GameID
            {
                get { return m_gameID; }
                set { m_gameID = value; }
            }

            public int Score
            {
                get { return m_score; }
                set { m_score = value; }
            }

            public int DifficultySkillIndex
            {
                get { return m_difficultySkillIndex; }
                set { m_difficultySkillIndex = value; }
            }

            public SkillRank DifficultySkillRank
            {
                get { return m_difficultySkillRank; }
                set { m_difficultySkillRank = value; }
            }


            /// <summary>
            /// Game ID is not written. The parser takes the ID from the enclosing key and falls back
            /// to Beginner when skill_rank is absent.
            /// </summary>
            public SerializationData GetSerializationData()
            {
                // The rank is stored as its numeric value, such as 1 in the history JSON, and
                // SkillRankUtils.GetRankByValue turns it back into a rank.
                return new SerializationData(new Dictionary<string, object>() {
                    {"score", Score},
                    {"skill_index", DifficultySkillIndex},
                    {"skill_rank", DifficultySkillRank.GetRankValue()}
                });
            }

        }
    }

}
