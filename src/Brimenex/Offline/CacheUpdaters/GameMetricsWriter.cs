/*
 * Turns a "GameMetricsChange" event into an OK game-metrics response for the base class to
 * serialize and store under "get_user_metrics". Any other event yields null, which makes the base
 * class skip it.
 */
namespace Brimenex.Offline.CacheUpdaters
{
    using ValleRia.Cache;
    using ValleRia.Events;
    using ValleRia.Serialization;
    using Brimenex.Servercomm;
    using Brimenex.Events;

    public class GameMetricsWriter : ValleriaCacheWriter
    {
        public GameMetricsWriter(CacheCoordinator _cache, ISerializer _serializer)
            : base(_cache, _serializer)
        {
        }

        #region implemented abstract members of ValleriaCacheWriter

        protected override string GetKey()
        {
            return "get_user_metrics";
        }

        protected override ISerializable GetObject(Event _ev)
        {
            if (_ev.type != "GameMetricsChange")
            {
                return null;
            }

            // Every event typed "GameMetricsChange" must be a GameMetricsUpdate, since the as-cast
            // result is used without a null check.
            var updateEvent = _ev as GameMetricsUpdate;
            var metricsResponse = new ServerResponseGameMetrics(ServerResponseStatus.OK,
                          updateEvent.Metrics);

            return metricsResponse;
        }

        #endregion
    }
}
