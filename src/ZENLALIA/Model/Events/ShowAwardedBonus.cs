/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.ShowAwardedBonus class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Shows message when level changes *AR02 - Fluent Interface*. */
    public class ShowAwardedBonus : Event
    {
        public const string EVENT_ID = "ShowAwardedBonus";

        /// <summary>
        /// The bonus reference is stored without a null check.
        /// </summary>
        private BonusParams m_bonus;

        /*! \brief The only constructor, just set up the private member. */
        public ShowAwardedBonus(BonusParams _bonus)
            : base ("ShowAwardedBonus")
        {
            m_bonus = _bonus;
        }
    
        /*! \brief Property giving awarded bonus data. */
        public BonusParams BonusObj { get { return m_bonus; } }
    }
}
