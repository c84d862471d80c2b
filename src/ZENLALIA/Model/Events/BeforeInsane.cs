/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.BeforeInsane class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched before an insane round, *AR02 - Fluent Interface*. */
    public class BeforeInsane : Event
    {
        /// <summary>
        /// The base constructor uses this constant directly, so the identifier cannot drift from
        /// the dispatched name.
        /// </summary>
        public const string EVENT_ID = "BeforeInsane";

        /*! \brief The only constructor, just set up the event identifier. */
        public BeforeInsane()
                    : base(EVENT_ID)
        {
        }
    }
}
