/*
 * Base for player-history providers: subclasses supply the serialized text, and each read of
 * PlayerHistory parses it again through the injected unserializer, because no parsed result is
 * cached.
 */
namespace ZENLALIA
{
    namespace History
    {
        public abstract class AbstractHistoricalDataProvider : IHistoricalDataProvider
        {
            private IHistoricalDataUnserializer m_unserializer;

            protected abstract string SerializedData {get;}


            public AbstractHistoricalDataProvider(IHistoricalDataUnserializer _unserializer)
            {
                m_unserializer = _unserializer;
            }


            public HistoryEntryCollection PlayerHistory
            {
                get { return m_unserializer.ParseSerializedData(SerializedData); }
            }

        }
    }
}
