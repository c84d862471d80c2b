
/*
 * Event with no payload, identified only by the "ShowStatsPanel" string given to the base Event.
 */
using ValleRia;
using ValleRia.Events;

namespace ZENLALIA.Events
{
    public class ShowStatsPanelEvent : Event
    {
        public const string EVENT_ID = "ShowStatsPanel";

        public ShowStatsPanelEvent()
            : base ("ShowStatsPanel")
        {

        }
    }
}
