/*
 * Payload-free event, identified by its EVENT_ID constant.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class SpinAdFailed : Event
    {
        public const string EVENT_ID = "SpinAdFailed";
        
        public SpinAdFailed() : base(EVENT_ID)
        {
        }
    }
}
