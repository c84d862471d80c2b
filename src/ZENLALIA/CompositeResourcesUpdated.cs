/*
 * Event raised under the id "CompositeResources". It carries the SessionStateChange given at
 * construction, so listeners can read it through StateChange.
 */
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA
{
    public class CompositeResourcesUpdated : Event
    {
        public const string EVENT_ID = "CompositeResources";

        private SessionStateChange m_stateChange;

        public CompositeResourcesUpdated(SessionStateChange _change)
            : base(CompositeResourcesUpdated.EVENT_ID)
        {
            m_stateChange = _change;
        }

        public SessionStateChange StateChange
        {
            get { return m_stateChange; }
        }
    }
}
