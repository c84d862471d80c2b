/*
 * Event with no payload, identified only by the "DirectionsRequestItemSprites" string literal,
 * which equals EVENT_ID.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class DirectionsRequestItemSprites : Event
    {
        public const string EVENT_ID = "DirectionsRequestItemSprites";

        public DirectionsRequestItemSprites()
            : base ("DirectionsRequestItemSprites")
        {

        }
    }
}
