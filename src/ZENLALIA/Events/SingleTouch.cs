using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
using ValleRia.Events;

namespace ZENLALIA.Events
{
    /*! \brief An event to serve as a base for game events related to touching an item,
     * as well as game events specifically related to touching an answer *AR02 - Fluent Interface*. */
    public class SingleTouch : Event
    {
        /// <summary>
        /// The index is not range-checked when the event is built.
        /// </summary>
        public const string EVENT_ID = "SingleTouch";

        private int m_index;

        public SingleTouch(int _index)
            : base ("SingleTouch")
        {
            m_index = _index;
        }
    
        public int Index { get { return m_index; } }
    }
}
