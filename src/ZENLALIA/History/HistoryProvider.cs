/*
 * Declares history access through three interfaces. One exposes the player's
 * HistoryEntryCollection, one builds a collection from a serialized string, and one takes a
 * collection to filter and returns nothing.
 */
namespace ZENLALIA.History
{
    public interface IHistoricalDataProvider
    {
        HistoryEntryCollection PlayerHistory { get; }
    }

    public interface IHistoricalDataUnserializer
    {
        HistoryEntryCollection ParseSerializedData(string _serialized);
    }

    public interface IHistoricalEntryCollectionFilter
    {
        void FilterCollection(HistoryEntryCollection _original);
    }
}
