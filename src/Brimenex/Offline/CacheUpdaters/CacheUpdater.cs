/*
 * Hands each event to the cache writers in list order and stops at the first writer that stores
 * it, so at most one writer handles an event and the order of the list decides which one.
 */
namespace Brimenex.Offline.CacheUpdaters
{
    using ValleRia.Events;
    using System.Collections.Generic;

    public sealed class CacheUpdater : IEventReceiver
    {
        private IList<ICacheWriter> m_cacheWriters;

        public CacheUpdater(IList<ICacheWriter> _cacheWriters)
        {
            m_cacheWriters = _cacheWriters;
        }

        #region IEventReceiver implementation

        public void notify(Event _ev)
        {
            foreach (var writer in m_cacheWriters)
            {
                if (writer.Cache(_ev))
                {
                    break;
                }
            }
        }

        #endregion
    }
}
