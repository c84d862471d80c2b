/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.UpdateLevel class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to notify that the level should be updated, *AR02 - Fluent Interface*. */
    public class UpdateLevel : Event
    {
        public const string EVENT_ID = "UpdateLevel";

        LevelParams m_params;

        /*! \brief The only constructor, just set up the private member. */
        public UpdateLevel(LevelParams _params)
            :base ("UpdateLevel")
        {
            // Level parameters are held by reference, not copied.
            m_params = _params;
        }

        /*! \brief Property giving the new level parameters. */
        public LevelParams Params { get { return m_params; } }
    }
}
