using ValleRia.Events;

namespace ZENLALIA
{
    /**
     * Fired when you try and fail to spin, because you need to watch an ad first.
     */
    public class SpinNotAvailableYet : Event
    {
        public const string EVENT_ID = "SpinNotAvailableYet";
        
        public SpinNotAvailableYet() : base(EVENT_ID)
        {
        }
    }
}
