/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.UpdateScore class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify new score for display purposes, *AR02 - Fluent Interface*. */
    public class UpdateScore : Event
    {
        public const string EVENT_ID = "UpdateScore";

        int m_score;

        /*! \brief The only constructor, just set up the private member. */
        public UpdateScore(int _score)
            :base ("UpdateScore")
        {
            // Carries the absolute score for display rather than a change from the previous score.
            m_score = _score;
        }
    
        /*! \brief Provide new score. */
        public int Score { get { return m_score; } }
    }
}
