/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.UpdateStars class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify new star progress so that UI elements can display it, *AR02 - Fluent Interface*. */
    public class UpdateStars : Event
    {
        public const string EVENT_ID = "UpdateStars";

        float m_starProgress;

        /*! \brief The only constructor, just set up the private member. */
        public UpdateStars(float _starProgress)
            :base ("UpdateStars")
        {
            // The raw value is passed on; its scale is set by the receiving widget, not by this
            // event.
            m_starProgress = _starProgress;
        }
    
        /*! \brief Provide new star progress.
         * The speedometer widget should have set up a scale giving the absolute value of star progress. */
        public float StarProgress { get { return m_starProgress; } }
    }
}
