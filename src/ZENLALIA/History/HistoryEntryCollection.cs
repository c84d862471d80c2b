/*
 * Serializable, replaceable list of history entries, keyed by date when serialized.
 */
using System.Collections.Generic;
using System.Collections;
using ValleRia.Utils.Date;
using ValleRia.Serialization;

namespace ZENLALIA.History
{
	//*Class represents list of entries in the history - this is used
	//to have history data in various sizes 
	public sealed class HistoryEntryCollection : ISerializable
	{
		private IList<HistoryEntry> m_entries;
		
		public HistoryEntryCollection (IList<HistoryEntry> _entries)
		{
			m_entries = _entries;
		}

		public void Add (HistoryEntry _entry)
		{
			Entries.Add(_entry);
		}

        public SerializationData GetSerializationData()
        {
            // Each entry is keyed by the UNIX timestamp of its EntryDate as a string, so two
            // entries with the same timestamp make Dictionary.Add throw ArgumentException.
            Dictionary<string, HistoryEntry> dict = new Dictionary<string, HistoryEntry>();
            foreach (HistoryEntry entry in Entries)
            {
                dict.Add(DateUtils.GetUNIXTimestamp(entry.EntryDate).ToString(), entry);
            }
            return new SerializationData(dict);
        }

		public IList<HistoryEntry> Entries
		{
			// The setter swaps in a whole new list, and Add then writes into whichever list is
			// current.
			get { return m_entries; }
			set { m_entries = value; }
		}
		
	}
}
