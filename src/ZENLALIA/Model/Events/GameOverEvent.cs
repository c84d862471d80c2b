/* This file has been prepared for DoxyGen automated documentation generation. */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    /// <summary>
    /// The identifier "GameOver" differs from the class name.
    /// </summary>
    public class GameOverEvent : Event
    {
        //! The unique identifier for this event.
        public const string EVENT_ID = "GameOver";

        private GameOverReason m_reason;

        /*! \brief The only constructor, just set up the private member. */
        public GameOverEvent(GameOverReason _reason)
            : base("GameOver")
        {
            // The reason is stored as given and never validated.
            m_reason = _reason;
        }

        /*! \brief Provide access to the game over reason. */
        public GameOverReason Reason { get { return m_reason; } }
    }
}
