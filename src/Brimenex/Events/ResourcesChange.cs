/*
 * Event, raised under the ResourcesChange id, that carries a list of GameResource values and an
 * Online flag to its receivers.
 */
using System.Collections.Generic;
using Brimenex.Resources;
using ValleRia.Events;

namespace Brimenex.Events {
    public class ResourcesChange : Event {
        public const string EVENT_ID = "ResourcesChange";

        List<GameResource> m_resources;
        bool m_online = false;
        public ResourcesChange(List<GameResource> _resources, bool _online) : base(EVENT_ID) {
            m_resources = _resources;
            m_online = _online;
        }

        /// <summary>
        /// Returns the same list instance that was given to the constructor.
        /// </summary>
        public List<GameResource> Resources {get {return m_resources;}}
        public bool Online {get {return m_online;}}

    }
}
