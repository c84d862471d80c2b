/*
 * Payload-free event, identified by the EVENT_ID constant it passes to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class PrizeRequestFailed : Event
    {
        public const string EVENT_ID = "PrizeRequestFailed";
        
        public PrizeRequestFailed() : base(EVENT_ID)
        {
        }
    }
}
