/*
 * Payload-free event; its EVENT_ID constant is the id handed to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class PrizeCollectionFailed : Event
    {
        public const string EVENT_ID = "PrizeCollectionFailed";
        
        public PrizeCollectionFailed() : base(EVENT_ID)
        {
        }
    }
}
