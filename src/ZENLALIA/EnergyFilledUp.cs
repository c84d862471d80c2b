/*
 * Event announcing that energy was filled up, tagged with whether the refill came from a purchase
 * or a level-up.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    public class EnergyFilledUp : Event
    {
        public const string EVENT_ID = "EnergyFilledUp";

        public enum Source
        {
            Purchase,
            LevelUp
        }

        private Source m_refillSource;

        public EnergyFilledUp(Source _refillSource) : base(EVENT_ID)
        {
            m_refillSource = _refillSource;
        }

        public Source RefillSource { get { return m_refillSource; } }
    }
}
