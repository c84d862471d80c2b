/*
 * Event with no payload, identified only by the "SculptAwayTilesUpdated" string literal, which
 * equals EVENT_ID.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class SculptAwayTilesUpdated : Event
    {
        public const string EVENT_ID = "SculptAwayTilesUpdated";

        public SculptAwayTilesUpdated()
            : base ("SculptAwayTilesUpdated")
        {
        }
    }
}
