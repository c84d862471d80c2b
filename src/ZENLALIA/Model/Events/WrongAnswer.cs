using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.WrongAnswer class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched when the current answer is wrong *AR02 - Fluent Interface*. */
    public class WrongAnswer : Event
    {
        /// <summary>
        /// Must match the base constructor literal for listeners keyed on this constant.
        /// </summary>
        public const string EVENT_ID = "WrongAnswer";

        private int m_index;

        /*! \brief The only constructor, just set up the private members. */
        public WrongAnswer(int _index)
            : base ("WrongAnswer")
        {
            m_index = _index;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
    }
}
