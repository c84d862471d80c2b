namespace ZENLALIA
{
    namespace History
    {
        /// <summary>
        /// No-op filter. Simply passes the collection without changes.
        /// </summary>
        public class NoopCollectionFilter : IHistoricalEntryCollectionFilter
        {
            public NoopCollectionFilter()
            { }

            /// <summary>
            /// Leaves the collection as loaded, for places that need a filter object.
            /// </summary>
            public void FilterCollection(HistoryEntryCollection _original)
            {
            }

        }
    }

}
