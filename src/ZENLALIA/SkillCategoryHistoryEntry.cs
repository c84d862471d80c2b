/*
 * Holds one skill category's difficulty skill index within a history entry. Only the index is
 * serialized, under skill_index, and JSONUnserializer reads the category ID back from the
 * enclosing key. OnePerDayCollectionFilter overwrites the index in place through its setter when
 * it merges entries from the same day.
 */
using System.Collections.Generic;
using ValleRia.Serialization;


namespace ZENLALIA
{
    namespace History
    {
        public sealed class SkillCategoryHistoryEntry : ISerializable
        {
            private string categoryID;
            private int difficultySkillIndex;


            public SkillCategoryHistoryEntry(string _category, int _skillIndex)
            {
                categoryID = _category;
                difficultySkillIndex = _skillIndex;

            }


            public SerializationData GetSerializationData()
            {
                return new SerializationData(new Dictionary<string, object>() {
                    {"skill_index", difficultySkillIndex}
                });
            }


            public string CategoryID
            {
                get { return categoryID; }
                set { categoryID = value; }
            }

            public int DifficultySkillIndex
            {
                get { return difficultySkillIndex; }
                set { difficultySkillIndex = value; }
            }

        }
    }

}
