/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.CorrectMoveSimulation class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify that a correct answer was tapped. */
    public class CorrectMoveSimulation : Event
    {
        /*! \brief The identifier of the event. */
		public const string EVENT_ID = "CorrectMoveSimulation";

        /*! \brief The only constructor, just set up the event identifier. */
        public CorrectMoveSimulation()
			: base (EVENT_ID)
        {
        }
    }
}
