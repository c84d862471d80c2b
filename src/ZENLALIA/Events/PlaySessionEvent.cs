/*
 * Defines the events a play session dispatches to its listeners. Each one carries the session as
 * an IPlaySessionInfoProvider. Listeners tell the events apart by comparing Event.type with each
 * class's EVENT_ID string. That is why the ID constants, not the class names, are what matching
 * code must use.
 */
using ValleRia.Events;

namespace ZENLALIA.Events
{
    public class PlaySessionStarted : AbstractPlaySessionEvent
    {
        public const string EVENT_ID = "PlaySessionStarted";

        public PlaySessionStarted(IPlaySessionInfoProvider _session) : base(EVENT_ID, _session) { }
    }
    
    public class PlaySessionMiniGameStarted : AbstractPlaySessionEvent
    {
    	public const string EVENT_ID = "PlaySessionMiniGameStarted";

        private string m_minigame;

        public PlaySessionMiniGameStarted(IPlaySessionInfoProvider _session, string _minigame) : base(EVENT_ID, _session)
        {
            // Keeps the name of the minigame that was just started.
            m_minigame = _minigame;
        }
	}

	public class PlaySessionReadyToPlay : AbstractPlaySessionEvent
	{
		/// <summary>
		/// This ID does not match the class name. AbstractSessionDirector.notify compares against
		/// this constant, so changing it changes which events reach the directors.
		/// </summary>
		public const string EVENT_ID = "PlaySessionReadyForInstructions";
        public PlaySessionReadyToPlay(IPlaySessionInfoProvider _session) : base(EVENT_ID, _session) { }
	}

    public class PlaySessionMiniGameCompleted : AbstractPlaySessionEvent
    {
        public const string EVENT_ID = "PlaySessionMiniGameCompleted";

        /// <summary>
        /// Dispatched by the single-game completion path, carrying that game's results.
        /// </summary>
        public PlaySessionMiniGameCompleted(IPlaySessionInfoProvider _session, GameResultInfo _results) : base(EVENT_ID, _session) 
        {
            m_results = _results;
        }

        public GameResultInfo Results
        {
            get { return m_results; }
        }

        private GameResultInfo m_results;
    }

    public class PlaySessionCompleted : AbstractPlaySessionEvent
    {
        /// <summary>
        /// Dispatched for both single and composite sessions once their results are being shown.
        /// </summary>
        public const string EVENT_ID = "PlaySessionComplete";

        public PlaySessionCompleted(IPlaySessionInfoProvider _session) : base(EVENT_ID, _session) { }
    }

    public class PlaySessionAborted : AbstractPlaySessionEvent
    {
        public const string EVENT_ID = "PlaySessionAborted";

        public PlaySessionAborted(IPlaySessionInfoProvider _session) : base(EVENT_ID, _session) { }
    }

    /// <summary>
    /// Base of every session event: it passes the ID to Event and stores the session for listeners.
    /// </summary>
    public abstract class AbstractPlaySessionEvent : Event
    {
        public AbstractPlaySessionEvent(string _id, IPlaySessionInfoProvider _playSession) : base(_id)
        { 
            m_playSession = _playSession;
        }

        public IPlaySessionInfoProvider Session
        { 
            get { return m_playSession; }
        }
        
        IPlaySessionInfoProvider m_playSession;
    }
}
