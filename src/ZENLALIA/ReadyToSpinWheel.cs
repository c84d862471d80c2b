/*
 * Payload-free event that passes its EVENT_ID constant to the base Event.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class ReadyToSpinWheel : Event
    {
        public const string EVENT_ID = "ReadyToSpinWheel";
        
        public ReadyToSpinWheel() : base(EVENT_ID)
        {
        }
    }
}
