/*
 * Event with no payload whose base identifier is its own EVENT_ID constant.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class GameResumed : Event
    {
        public const string EVENT_ID = "GameResumed";

        public GameResumed()
            : base(EVENT_ID)
        {
        }
    }
}
