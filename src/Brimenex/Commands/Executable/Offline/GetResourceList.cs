/*
 * Offline resource list read: replays the cached get_resource_list response and dispatches its
 * resources as a ResourcesChange event.
 */
using ValleRia.Cache;
using ValleRia.Events;

using Brimenex.Events;
using Brimenex.Servercomm;
using Brimenex.State;
using Brimenex.Resources;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline get resource list command.
    /// </summary>
    /// <remarks>Offline command.</remarks>
	public class GetResourceList : GetFromCacheCommand
	{
        public GetResourceList(BasicCommand _cmd, IEventDispatcher _eventDispatcher, CacheCoordinator _cache, IServerResponseParserFactory _parserFactory) : base(_cmd, _eventDispatcher, _cache, _parserFactory)
        {}

        public override void Execute()
        {
            string cacheKey = "get_resource_list";
            // A missing, invalid or non-OK cache entry, or one that parses to another response
            // type, ends the command with nothing dispatched.
            ServerResponseResources response = GetFromCache(cacheKey) as ServerResponseResources;
            if (response == null)
            {
                return;
            }
            m_eventDispatcher.DispatchEvent(new ResourcesChange(response.Resources, false));
        }
    }//class
}//namespace
