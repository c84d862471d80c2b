/*
 * Holds one dated snapshot of player history: per-minigame entries, per-skill-category entries and
 * a global entry. The collection fields are readonly references, but their contents grow through
 * the Add methods, and the global entry can be replaced. Serialization writes the three parts
 * under the keys minigames, categories and global. The date is left out, and JSONUnserializer
 * reads it back from the enclosing key instead.
 */
using System;
using System.Collections.Generic;
using ValleRia.Serialization;


namespace ZENLALIA.History
{
    public sealed class HistoryEntry : ISerializable
    {
        public readonly MinigameEntryCollection MinigameEntries;
        public readonly CategoryEntryCollection SkillCategoryEntries;
        private GlobalHistoryEntry m_globalEntry;

        public readonly DateTime EntryDate;


        public HistoryEntry(MinigameEntryCollection _minigameEntries, CategoryEntryCollection _skillCategoryEntries, GlobalHistoryEntry _globalEntry,  DateTime _date)
        {
            MinigameEntries = _minigameEntries;
            SkillCategoryEntries = _skillCategoryEntries;
            m_globalEntry = _globalEntry;

            EntryDate = _date;
        }


        /// <summary>
        /// Starts with empty minigame and category collections and a null global entry, which stays
        /// null until SetGlobalEntry is called.
        /// </summary>
        public HistoryEntry(DateTime _date)
            : this(new MinigameEntryCollection(new List<MinigameHistoryEntry>()), new CategoryEntryCollection(new List<SkillCategoryHistoryEntry>()), null, _date)
        { }


        public void AddMinigameEntry(MinigameHistoryEntry _entry)
        {
            MinigameEntries.Add(_entry);
        }

        public void AddCategoryEntry(SkillCategoryHistoryEntry _entry)
        {
            SkillCategoryEntries.Add(_entry);
        }

        public void SetGlobalEntry(GlobalHistoryEntry _entry)
        {
            m_globalEntry = _entry;
        }


        public SerializationData GetSerializationData()
        {
            return new SerializationData(new Dictionary<string, object>() {
                {"minigames", MinigameEntries},
                {"categories", SkillCategoryEntries},
                {"global", GlobalEntry}
            });
        }


        public GlobalHistoryEntry GlobalEntry
        {
            get { return m_globalEntry; }
        }

    }

}
