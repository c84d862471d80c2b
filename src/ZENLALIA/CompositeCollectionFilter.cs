/*
 * Applies a list of history filters in list order to the same collection. Each filter changes the
 * collection in place, so a later filter sees what the earlier ones left.
 */
using System.Collections.Generic;


namespace ZENLALIA
{
    namespace History
    {
        public class CompositeCollectionFilter : IHistoricalEntryCollectionFilter
        {
            private IList<IHistoricalEntryCollectionFilter> m_filters;


            public CompositeCollectionFilter(IList<IHistoricalEntryCollectionFilter> _filters)
            {
                m_filters = _filters;
            }


            public void FilterCollection(HistoryEntryCollection _original)
            {
                foreach(var filter in m_filters) {
                    filter.FilterCollection(_original);
                }
            }
        }
    }

}
