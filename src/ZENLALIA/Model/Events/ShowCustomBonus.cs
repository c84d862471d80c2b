/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.ShowCustomBonus class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves 
     * Shows custom message when level changes *AR02 - Fluent Interface*. */
    public class ShowCustomBonus : Event
    {
        public const string EVENT_ID = "ShowCustomBonus";

        private BonusParams m_bonus;

        /*! \brief The only constructor, just set up the private member. */
        public ShowCustomBonus(BonusParams _bonus)
            : base ("ShowCustomBonus")
        {
            m_bonus = _bonus;
        }

        /*! \brief Property giving combo length. */
        public int ComboLength { get { return (m_bonus.Reward as ComboBonus).ComboLength; } }
        /*! \brief Property giving score bonus. */
        public int Points { get { return m_bonus.Reward.ScoreBonus; } }
        /*! \brief Property giving time bonus in seconds. */
        public float Seconds { get { return (float)m_bonus.Reward.TimeBonus.TotalSeconds; } }
        /*! \brief Property giving reward data. */
        public BonusParams BonusObj { get { return m_bonus; } }
    }
}
