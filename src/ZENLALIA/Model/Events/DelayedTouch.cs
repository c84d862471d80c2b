using System.Collections.Generic;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.DelayedTouch class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify that a tile was tapped. */
    public class DelayedTouch : Event
    {
        /*! \brief The identifier of the event. */
        public const string EVENT_ID = "DelayedTouch";

        /// <summary>
        /// Holds the caller's dictionary reference, so later changes by the caller show through
        /// Touched.
        /// </summary>
        private Dictionary<string, object> m_touched;

        /*! \brief The only constructor, just set up the private members. */
        public DelayedTouch(Dictionary<string, object> _touched)
            : base ("DelayedTouch")
        {
            // A null dictionary is accepted and passed on as is.
            m_touched = _touched;
        }

        /*! \brief Property giving the touched tile object. */
        public Dictionary<string, object> Touched { get { return m_touched; } }
    }
}
