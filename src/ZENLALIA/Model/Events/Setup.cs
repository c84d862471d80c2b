/* This file has been prepared for DoxyGen automated documentation generation. */
/*! \file
*   \brief Contains the ZENLALIA.Model.Events.Setup class declaration and definition.
*/
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /*! \brief This event serves to start up the game, *AR02 - Fluent Interface*. */
    public class Setup : Event
    {
        /*! \brief The identifier of the event. */
        public const string EVENT_ID = "Setup";

        /// <summary>
        /// The game ID is stored with no check for null or an unknown value.
        /// </summary>
        private string m_gameID;
        /// <summary>
        /// Zero or negative star counts are not rejected here.
        /// </summary>
        private int m_maxStars;
        private StarType m_starType;
        /// <summary>
        /// When false, listeners should expect no countdown updates.
        /// </summary>
        private bool m_isTimed;

        /*! \brief The only constructor, just set up the private member. */
        public Setup(string _gameID, int _maxStars, StarType _starType, bool _isTimed)
            : base ("Setup")
        {
            m_gameID = _gameID;
            m_maxStars = _maxStars;
            m_starType = _starType;
            m_isTimed = _isTimed;
        }

        /*! \brief Property giving the game identifier. */
        public string GameID { get { return m_gameID; } }
        /*! \brief Property giving the maximum number of stars. */
        public int MaxStars { get { return m_maxStars; } }
        /*! \brief Property giving the type of tokens to use. */
        public StarType TypeOfStar { get { return m_starType; } }
        /*! \brief Does this game use a countdown? */
        public bool IsTimed { get { return m_isTimed; } }
    }
}
