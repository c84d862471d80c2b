/*
 * Event that carries the LuckySpinPrizeInfo passed at construction in its read-only Prize field.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class PrizeCollected : Event
    {
        public const string EVENT_ID = "PrizeCollected";
        
        public readonly LuckySpinPrizeInfo Prize;

        public PrizeCollected(LuckySpinPrizeInfo _prize) : base(EVENT_ID)
        {
            Prize = _prize;
        }
    }
}
