/*
 * Serializable list of per-minigame history entries, with lookup by game ID.
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.History
{
	//trida reprezentujici uchovavani statistik pro series her za celou historii hrani
	public sealed class MinigameEntryCollection : ISerializable
	{
		public readonly IList<MinigameHistoryEntry> Entries;

		public MinigameEntryCollection (IList<MinigameHistoryEntry> _entries)
		{
			Entries = _entries;
		}

		public void Add (MinigameHistoryEntry _entry)
		{
			Entries.Add(_entry);
		}

		public MinigameHistoryEntry GetMinigameEntry (string _gameID)
		{
			// Linear search that returns the first entry with a matching GameID, or null.
			foreach (MinigameHistoryEntry entry in Entries) {
				if (entry.GameID == _gameID) {
					return entry;
				}
			}

			return null;
		}

        public SerializationData GetSerializationData()
        {
            // Keys the entries by GameID. Add accepts duplicates, so two entries with one ID make
            // Dictionary.Add throw ArgumentException here.
            Dictionary<string, MinigameHistoryEntry> dict = new Dictionary<string, MinigameHistoryEntry>();
            foreach (MinigameHistoryEntry entry in Entries)
            {
                dict.Add(entry.GameID, entry);
            }
            return new SerializationData(dict);
        }
	}
}
