/*
 * Event with no payload whose base identifier is its own EVENT_ID constant.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class GamePaused : Event
    {
        public const string EVENT_ID = "GamePaused";

        public GamePaused()
            : base(EVENT_ID)
        {
        }
    }
}
