using System;
/* This file has been prepared for DoxyGen automated documentation generation. */
using ValleRia.Events;

namespace ZENLALIA.Events
{
    /*! \brief An event to serve as a base for game events related to telling the model to do something *AR02 - Fluent Interface*. */
    public class ModelEvent : Event
    {
        /// <summary>
        /// The identifier differs from the class name; all model commands share it and are told
        /// apart by EventID.
        /// </summary>
        public const string EVENT_ID = "SimpleModelEvent";
        public enum Type
        {
            PrepareForGame,
            ShowIntroCountdown,
            StartGame,
            ResumeGame,
            PauseGame,
            LevelWon,
            LevelLost,
            LevelSkipped,
            EnableInsaneRound,
            TimeIsUp,
            Restart,
        }

        private Type m_id;

        public ModelEvent(Type _id) : base ("SimpleModelEvent")
        {
            m_id = _id;
        }

        public Type EventID { get { return m_id; } }
    }
}
