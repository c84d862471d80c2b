/*
 * Payload-free event; its EVENT_ID constant doubles as the id given to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class InvalidStateForSpinning : Event
    {
        public const string EVENT_ID = "InvalidStateForSpinning";
        
        public InvalidStateForSpinning() : base(EVENT_ID)
        {
        }
    }
}
