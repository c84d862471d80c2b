using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.InsaneCorrectAnswer class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched when the current answer is correct *AR02 - Fluent Interface*. */
    public class InsaneCorrectAnswer : Event
    {
        /// <summary>
        /// Its own identifier keeps insane-round correct answers apart from normal CorrectAnswer
        /// listeners.
        /// </summary>
        public const string EVENT_ID = "InsaneCorrectAnswer";

        private int m_index;

        /*! \brief The only constructor, just set up the private members. */
        public InsaneCorrectAnswer(int _index)
            : base ("InsaneCorrectAnswer")
        {
            m_index = _index;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
    }
}
