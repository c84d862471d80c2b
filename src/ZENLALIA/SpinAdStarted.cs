/*
 * Payload-free event, identified by its EVENT_ID constant.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class SpinAdStarted : Event
    {
        public const string EVENT_ID = "SpinAdStarted";
        
        public SpinAdStarted() : base(EVENT_ID)
        {
        }
    }
}
