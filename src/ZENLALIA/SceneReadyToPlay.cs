/*
 * Defines an event that carries no data and whose type string is SceneInitialized, not the class
 * name.
 */
using ValleRia.Events;

namespace ZENLALIA
{
    namespace Mediator
    {
        namespace Events
        {

            public class SceneReadyToPlay : Event
            {
                public const string EVENT_ID = "SceneInitialized";

                public SceneReadyToPlay()
                    : base(EVENT_ID)
                { }
            }

        }
    } 

}
