/*
 * Caches another factory's minigame info. The first read of AllMinigameInfo fetches and stores the
 * decorated factory's sequence, and later reads return that stored reference without querying the
 * decorated factory again.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA.Content.Personalization
{
    public class MemoizeMinigameCurrentInfoFactory : IMinigameCurrentInfoFactory
    {
        private IMinigameCurrentInfoFactory m_decoratedFactory;

        private IEnumerable<MiniGameCurrentInfo> m_cache;

        public MemoizeMinigameCurrentInfoFactory (IMinigameCurrentInfoFactory _decoratedFactory)
        {
            m_decoratedFactory = _decoratedFactory;
        }

        public IEnumerable<MiniGameCurrentInfo> AllMinigameInfo
        {
            get
            {
                /* if cache is null, retrieve decorated cache, else return the cached data */
                return m_cache = m_cache ?? m_decoratedFactory.AllMinigameInfo;
            }
        }

        /// <summary>
        /// Calls HandleNewSession on each cached info whose GameID is in the given session list.
        /// Reading AllMinigameInfo here fills the cache first if it is empty.
        /// </summary>
        public void HandleNewSession(IList<string> _sessionGames)
        {
            foreach (var minigame in AllMinigameInfo)
            {
                if (_sessionGames.Contains(minigame.GameID))
                {
                    minigame.HandleNewSession();
                }
            }
        }

    }
}
