/*
 * Payload-free event; its EVENT_ID constant is the id given to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class CurrentlySpinning : Event
    {
        public const string EVENT_ID = "CurrentlySpinning";
        
        public CurrentlySpinning() : base(EVENT_ID)
        {
        }
    }
}
