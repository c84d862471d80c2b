using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.AnswerAnimated class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched after animations for the answer have finished, *AR02 - Fluent Interface*. */
    public class AnswerAnimated : Event
    {
        /// <summary>
        /// Kept identical to the base constructor literal so handlers keyed on it still fire.
        /// </summary>
        public const string EVENT_ID = "AnswerAnimated";

        private int m_index;
        private bool m_correct;

        /*! \brief The only constructor, just set up the private members. */
        public AnswerAnimated(int _index, bool _correct)
            : base ("AnswerAnimated")
        {
            // Echoes the index and correctness of the answer that was animated, so a listener can
            // pair this with its request.
            m_index = _index;
            m_correct = _correct;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
        /*! \brief Is the answer correct? */
        public bool Correct { get { return m_correct; } }
    }
}
