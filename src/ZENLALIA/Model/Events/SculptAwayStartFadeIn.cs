/*
 * Event with no payload, identified only by the "SculptAwayStartFadeIn" string literal, which
 * equals EVENT_ID.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class SculptAwayStartFadeIn : Event
    {
        public const string EVENT_ID = "SculptAwayStartFadeIn";

        public SculptAwayStartFadeIn()
            : base ("SculptAwayStartFadeIn")
        {
        }
    }
}
