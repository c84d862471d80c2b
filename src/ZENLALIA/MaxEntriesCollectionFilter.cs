/*
 * Trims a history collection in place to at most a given number of entries. It drops entries from
 * the front, so the last ones in collection order are kept.
 */
using System;
using System.Linq;


namespace ZENLALIA
{
    namespace History
    {
        public class MaxEntriesCollectionFilter : IHistoricalEntryCollectionFilter
        {
            private int m_maxEntries;


            public MaxEntriesCollectionFilter(int _max)
            {
                m_maxEntries = _max;

                if(m_maxEntries < 1) {
                    throw new ArgumentOutOfRangeException("_max", "Max limit must be at least 1.");
                }
            }
            

            public void FilterCollection(HistoryEntryCollection _original)
            {
                var allEntries = _original.Entries;
                int currentEntriesCount = allEntries.Count();

                if(currentEntriesCount <= m_maxEntries) {
                    return;
                }

                // With 7 entries and a maximum of 5, Skip(2) keeps entries 3 to 7.
                _original.Entries = allEntries.Skip(currentEntriesCount - m_maxEntries).ToList();
            }

        }
    }
}
