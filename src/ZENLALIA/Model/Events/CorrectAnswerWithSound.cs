using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.CorrectAnswerWithSound class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched when the current answer is correct *AR02 - Fluent Interface*. */
    public class CorrectAnswerWithSound : Event
    {
        /// <summary>
        /// Distinct from CorrectAnswer's identifier, so listeners for one never receive the other.
        /// </summary>
        public const string EVENT_ID = "CorrectAnswerWithSound";

        private int m_index;

        /*! \brief The only constructor, just set up the private members. */
        public CorrectAnswerWithSound(int _index)
            : base ("CorrectAnswerWithSound")
        {
            // Stored unchecked; the index range is up to the handler.
            m_index = _index;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
    }
}
