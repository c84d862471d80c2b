using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.AnimateAnswer class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Dispatched to request the animations for an answer, *AR02 - Fluent Interface*. */
    public class AnimateAnswer : Event
    {
        /// <summary>
        /// Same string as the base constructor argument; changing one without the other silently
        /// breaks dispatch.
        /// </summary>
        public const string EVENT_ID = "AnimateAnswer";

        private int m_index;
        private bool m_correct;
        private bool m_withSound;

        /*! \brief The only constructor, just set up the private members. */
        public AnimateAnswer(int _index, bool _correct, bool _withSound = false)
            : base ("AnimateAnswer")
        {
            // The index is not range-checked here, so the handler must cope with indices outside
            // the answer list.
            m_index = _index;
            m_correct = _correct;
            // Defaults to false, so callers that omit the flag get a silent animation.
            m_withSound = _withSound;
        }

        /*! \brief The index of the answer. */
        public int Index { get { return m_index; } }
        /*! \brief Is the answer correct? */
        public bool Correct { get { return m_correct; } }
        /*! \brief Does the sound need to be played once animations are complete? */
        public bool WithSound { get { return m_withSound; } }
    }
}
