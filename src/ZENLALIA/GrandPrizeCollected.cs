/*
 * Event that carries the LuckySpinGrandPrizeInfo passed at construction in its read-only
 * GrandPrize field.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class GrandPrizeCollected : Event
    {
        public const string EVENT_ID = "GrandPrizeCollected";

        public readonly LuckySpinGrandPrizeInfo GrandPrize;

        public GrandPrizeCollected(LuckySpinGrandPrizeInfo _prize) : base(EVENT_ID)
        {
            GrandPrize = _prize;
        }
    }
}
