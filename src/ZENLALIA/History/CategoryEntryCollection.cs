/*
 * Serializable list of per-category history entries, with lookup by category ID.
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.History
{
	public sealed class CategoryEntryCollection : ISerializable
	{
		public readonly IList<SkillCategoryHistoryEntry> Entries;

		public CategoryEntryCollection (IList<SkillCategoryHistoryEntry> _entries)
		{
			Entries = _entries;
		}

		public void Add (SkillCategoryHistoryEntry _entry)
		{
			Entries.Add(_entry);
		}

		public SkillCategoryHistoryEntry GetCategoryEntry (string _categoryID)
		{
			// Linear search that returns the first entry whose CategoryID matches, or null when
			// none does.
			foreach (SkillCategoryHistoryEntry entry in Entries) {
				if (entry.CategoryID == _categoryID) {
					return entry;
				}
			}

			return null;
		}

        public SerializationData GetSerializationData()
        {
            // Keys the entries by CategoryID. Add does not check for duplicates, so two entries
            // with the same ID make Dictionary.Add throw ArgumentException here.
            Dictionary<string, SkillCategoryHistoryEntry> dict = new Dictionary<string, SkillCategoryHistoryEntry>();
            foreach (SkillCategoryHistoryEntry entry in Entries)
            {
                dict.Add(entry.CategoryID, entry);
            }
            return new SerializationData(dict);
        }
	}
}
