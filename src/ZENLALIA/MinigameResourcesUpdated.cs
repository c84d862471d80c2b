using ValleRia.Events;
using ValleRia.Logging;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia;
using ValleRia.Application;


namespace ZENLALIA
{
	/// <summary>
	/// Event which should be dispatched after the minigame results are processed
	/// and the session and game resources are updated.
	/// </summary>
    public class MinigameResourcesUpdated : Event
    {
        /// <summary>
        /// Used both as the event type and as the Event base id. Listeners match on this string.
        /// </summary>
        public const string EVENT_ID = "MinigameResourcesUpdated";

		/// <summary>
		/// Set once in the constructor and exposed read-only through Results.
		/// </summary>
		GameResultInfo m_results;

        /// <summary>
        /// Creates a new MinigameResourcesUpdated event.
        /// </summary>
        public MinigameResourcesUpdated(GameResultInfo _results) : base(EVENT_ID)
        {
			m_results = _results;
        }

		/// <summary>
		/// The game results.
		/// </summary>
		public GameResultInfo Results{ get { return m_results; } }
    }
}
