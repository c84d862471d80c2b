/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.WrongMoveSimulation class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify that a wrong answer was tapped. */
    public class WrongMoveSimulation : Event
    {
        /*! \brief The identifier of the event. */
        public const string EVENT_ID = "WrongMoveSimulation";

        /*! \brief The only constructor, just set up the event identifier. */
        public WrongMoveSimulation()
            : base (EVENT_ID)
        {
        }
    }
}
