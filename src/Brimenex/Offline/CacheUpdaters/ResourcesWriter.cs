/*
 * Turns a "ResourcesChange" event into an OK resources response stored under "get_resource_list".
 * Other events give null, so this writer passes them on.
 */
namespace Brimenex.Offline.CacheUpdaters
{
    using ValleRia.Cache;
    using ValleRia.Events;
    using ValleRia.Serialization;
    using Brimenex.Servercomm;
    using Brimenex.Events;

    public class ResourcesWriter : ValleriaCacheWriter
    {
        public ResourcesWriter(CacheCoordinator _cache, ISerializer _serializer)
            : base(_cache, _serializer)
        {
        }

        #region implemented abstract members of ValleriaCacheWriter

        protected override string GetKey()
        {
            return "get_resource_list";
        }

        protected override ISerializable GetObject(Event _ev)
        {
            if (_ev.type != "ResourcesChange")
            {
                return null;
            }

            // Events typed "ResourcesChange" must be ResourcesChange instances, since the as-cast
            // result is read without a null check.
            var ev = _ev as ResourcesChange;
            var metricsResponse = new ServerResponseResources(ServerResponseStatus.OK,
                                      ev.Resources);

            return metricsResponse;
        }

        #endregion
    }
}
