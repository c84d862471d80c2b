using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.InsaneWrongAnswer class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched when the current answer is wrong *AR02 - Fluent Interface*. */
    public class InsaneWrongAnswer : Event
    {
        /// <summary>
        /// Its own identifier keeps insane-round wrong answers apart from normal WrongAnswer
        /// listeners.
        /// </summary>
        public const string EVENT_ID = "InsaneWrongAnswer";

        private int m_index;

        /*! \brief The only constructor, just set up the private members. */
        public InsaneWrongAnswer(int _index)
            : base("InsaneWrongAnswer")
        {
            m_index = _index;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
    }
}
