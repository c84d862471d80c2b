/*
 * Offline read of user metrics: loads the cached get_user_metrics response and announces its
 * metrics through a GameMetricsUpdate event.
 */
using ValleRia.Cache;
using ValleRia.Events;

using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.Servercomm;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline get game metrics command.
    /// Retrieves metrics from the isolated cache space.
    /// </summary>
    /// <remarks>Offline command.</remarks>
    public class GetGameMetrics : GetFromCacheCommand
    {
        public GetGameMetrics(BasicCommand _cmd, IEventDispatcher _eventDispatcher, CacheCoordinator _cache, IServerResponseParserFactory _parserFactory)
            : base(_cmd , _eventDispatcher, _cache , _parserFactory)
        {}

        public override void Execute()
        { 
            string cacheKey = "get_user_metrics";
            // The as cast also yields null when the cached response is of another response type.
            // In that case, as with a missing or non-OK entry, no event is sent.
            ServerResponseGameMetrics response = GetFromCache(cacheKey) as ServerResponseGameMetrics;
            if (response == null)
            {
                return;
            }

            m_eventDispatcher.DispatchEvent(new GameMetricsUpdate(response.Metrics));
        }
    }//class
}//namespace
