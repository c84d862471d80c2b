using System;
using ValleRia.Events;

namespace ZENLALIA.Events
{
    /*! \brief An event to serve as a base for game events related to telling the host scene to do something */
    public class SceneEvent : Event
    {
        /// <summary>
        /// All scene commands share one identifier and are told apart by EventID.
        /// </summary>
        public const string EVENT_ID = "SimpleSceneEvent";

		/*! \brief identifiers of supported events */
        public enum Type
        {
			CountdownOver,
			EndLevelAnimsOver,
			EndSessionAnimsOver,
			GameInterrupted,
			GameInterruptedByUser,
			GameInterruptionOver,
			RequestRestart,
			AbortGame
        }

        private Type m_id;

        public SceneEvent(Type _id) : base ("SimpleSceneEvent")
        {
            m_id = _id;
        }

        public Type EventID { get { return m_id; } }
    }
}
