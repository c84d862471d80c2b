/*
 * Offline user state read: replays the cached get_game_state response and dispatches two events
 * from it, the environment variables first and then the user state.
 */
using ValleRia.Cache;
using ValleRia.Events;

using Brimenex.Events;
using Brimenex.Servercomm;
using Brimenex.State;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline get user state command.
    /// Retrieves the cached game state and environment variables.
    /// </summary>
    /// <remarks>Offline command.</remarks>
	public class GetUserState : GetFromCacheCommand
	{
        public GetUserState(BasicCommand _cmd, IEventDispatcher _eventDispatcher, CacheCoordinator _cache, IServerResponseParserFactory _parserFactory) : base(_cmd, _eventDispatcher, _cache, _parserFactory)
        {}

        public override void Execute()
        {
            string cacheKey = "get_game_state";
            ServerResponseUserState response = GetFromCache(cacheKey) as ServerResponseUserState;
            if (response == null)
            {
                return;
            }
            m_eventDispatcher.DispatchEvent(new EnvironmentVariablesChange(response.Vars));
            // The dispatch order is fixed, with variables before state. The second UserStateChange
            // argument is null here, whereas Transaction passes its diff state in that place.
            m_eventDispatcher.DispatchEvent(new UserStateChange(response.State , null));
        }
	}//class
}//namespace
