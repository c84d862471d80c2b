using System;

using Brimenex.Core;

using ValleRia.Events;
using ValleRia.Utils.Time;

namespace Brimenex.Utils
{
    /// <summary>
    /// Automatically listens to metrics updates and resets its internal manual last access provider with a new
    /// expire and serial increment info.
    /// </summary>
    public class AutoUpdateOnlineLastAccessProvider : ILastAccessProvider, IEventReceiver
    {
        /// <summary>
        /// The internal provider is reset on every game metrics change, and its counter is kept
        /// across resets.
        /// </summary>
        public AutoUpdateOnlineLastAccessProvider(ManualCountingLastAccessProvider _internalProvider)
        {
            m_internalProvider = _internalProvider;
            // It subscribes on construction and never removes itself, so the instance stays
            // registered for the life of the dispatcher.
            LuminusDispatchProxy.Instance.AddListener(this);
        }
        
        public DateTime LastAccessUTC { get { return m_internalProvider.LastAccessUTC; } }
        
        
        private void ResetProvider()
        {
            // Only reset lastAccess data and keep the counter going.
            m_internalProvider.Reset(LumLastAccessProvider.Instance.LastAccessUTC);
        }
        
        // IEvenReceiver
        public void notify(Event _event)
        {
            if(_event.type == "GameMetricsChange"){ ResetProvider(); }
        }
        
        private ManualCountingLastAccessProvider m_internalProvider;
    }
}
