/*
 * Base for writers that map one kind of event to a serializable object. Cache asks the subclass
 * for that object and, if there is one, serializes it and stores the text under the subclass's
 * key.
 */
namespace Brimenex.Offline.CacheUpdaters
{
    using ValleRia.Cache;
    using ValleRia.Events;
    using ValleRia.Serialization;


    public abstract class ValleriaCacheWriter : ICacheWriter
    {
        private CacheCoordinator m_cache;
        private ISerializer m_serializer;

        public ValleriaCacheWriter(CacheCoordinator _cache, ISerializer _serializer)
        {
            m_cache = _cache;
            m_serializer = _serializer;
        }

        protected abstract string GetKey();

        protected abstract ISerializable GetObject(Event _ev);

        #region ICacheWriter implementation

        public bool Cache(Event _ev)
        {
            var obj = GetObject(_ev);
            // Null means the event is not this writer's kind; returning false lets CacheUpdater
            // try the next writer.
            if (obj == null)
            {
                return false;
            }

            // Serializes before storing, so an exception from the serializer leaves the cache
            // entry untouched.
            var jsonString = m_serializer.Serialize(obj);
            m_cache.Store(GetKey(), jsonString);
            return true;
        }

        #endregion
    }
}
