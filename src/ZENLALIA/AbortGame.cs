/*
 * Defines an event that carries no data, identified by the type string AbortGame given to the base
 * Event.
 */
using ValleRia.Events;


namespace ZENLALIA
{
    namespace Mediator
    {
        namespace Events
        {
            public class AbortGame : Event
            {
				public const string EVENT_ID = "AbortGame";
				
                public AbortGame()
                    : base(EVENT_ID)
                { }
            }
        }
    }

}
