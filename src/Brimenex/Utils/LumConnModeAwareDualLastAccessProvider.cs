using System;

using Brimenex.Events;

using ValleRia.Events;
using ValleRia.Utils.Time;

using UnityEngine;

namespace Brimenex.Utils
{
    /// <summary>
    /// Dual last access prodiver based on current connection mode.
    /// </summary>
    public class LumConnModeAwareDualLastAccessProvider : ILastAccessProvider , IEventReceiver
    {
        private ILastAccessProvider m_onlineProvider;
        private ILastAccessProvider m_offineProvider;
        
        private bool m_isOnline;

        /// <summary>
        /// Initializes a new instance of the <see cref="Lum.Utils.LumConnModeAwareDualLastAccessProvider"/> class.
        /// </summary>
        public LumConnModeAwareDualLastAccessProvider(ILastAccessProvider _onlineProvider , ILastAccessProvider _offineProvider)
        {
            m_onlineProvider = _onlineProvider;
            m_offineProvider = _offineProvider;
            // The starting mode is read once here; after that only ConnectionModeChanged events
            // move it, so a mode change before this constructor runs is still picked up, but one
            // missed by the listener is not.
            m_isOnline = Brimenex.Core.Luminus.Instance.ConnectionMode == ConnectionMode.AbstractConnectionMode.Mode.Online;
            // Registering in the constructor means the dispatch proxy holds a reference to this
            // instance from here on.
            Core.LuminusDispatchProxy.Instance.AddListener(this);
        }

        /// <summary>
        /// Gets the last access UTC.
        /// </summary>
        /// <value>The last access UTC.</value>
        public DateTime LastAccessUTC
        {
            get
            {
                // Chooses per read, so a caller holding this provider sees the other source as
                // soon as the mode flips.
                if (m_isOnline)
                {
                    return m_onlineProvider.LastAccessUTC;
                }

                return m_offineProvider.LastAccessUTC;
            }
        }

        private void OnNewConnectionMode(ConnectionModeChanged _event)
        {
            m_isOnline = _event.IsOnline;
        }

        #region IEventReceiver implementation

        public void notify(ValleRia.Events.Event _event)
        {
            // Matched on the type string, so the cast below relies on every event with this type
            // being a ConnectionModeChanged; any other class would arrive as null.
            if (_event.type == "ConnectionModeChanged")
            {
                OnNewConnectionMode(_event as ConnectionModeChanged);
            }
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Lum.Utils.LumConnModeAwareDualLastAccessProvider"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Lum.Utils.LumConnModeAwareDualLastAccessProvider"/>.</returns>
        public override string ToString()
        {
            return string.Format("[LumConnModeAwareDualLastAccessProvider: LumOnline={0}, LastAccessUTC={1}]", m_isOnline, LastAccessUTC);
        }
    }
}
