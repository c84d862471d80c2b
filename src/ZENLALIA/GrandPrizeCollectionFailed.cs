/*
 * Payload-free event; its EVENT_ID constant is also the id passed to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class GrandPrizeCollectionFailed : Event
    {
        public const string EVENT_ID = "GrandPrizeCollectionFailed";
        
        public GrandPrizeCollectionFailed() : base(EVENT_ID)
        {
        }
    }
}
