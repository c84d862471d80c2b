/*
 * Shared base for offline reads that answer a command from a cached server response stored under a
 * fixed key.
 */
using ValleRia.Cache;
using ValleRia.Events;

using Brimenex.Events;
using Brimenex.Servercomm;

namespace Brimenex.Commands.Executable.Offline
{
	public abstract class GetFromCacheCommand : BasicExecutableCommand
	{
        protected CacheCoordinator m_cache;
		protected IServerResponseParserFactory m_parserFactory;

        public GetFromCacheCommand(BasicCommand _cmd, IEventDispatcher _eventDispatcher, CacheCoordinator _cache, IServerResponseParserFactory _parserFactory)
			: base(_cmd , _eventDispatcher)
		{
            m_cache = _cache;
			m_parserFactory = _parserFactory;
		}

		/// <summary>
		/// Returns null when the entry is invalid or deleted, when the parser chosen for this
		/// command gives no response, or when the response status is not OK. Callers treat null as
		/// nothing to dispatch.
		/// </summary>
		protected ServerResponseBasic GetFromCache(string _cacheKey)
		{
			CacheEntry entry = m_cache[_cacheKey];
			
			if(entry.IsInvalid || entry.IsDeleted)
			{
				return null;
			}

			IServerResponseParser parser = m_parserFactory.GetParser(m_basicCommand);
            ServerResponseBasic response = parser.ParseResponse(entry.SerializedObject);
			if(response == null || response.Status != ServerResponseStatus.OK)
			{
				return null;
			}

			return response;
		}
	}//class
}//namespace
