using UnityEngine;
using ValleRia.Events;
using ValleRia.Games.Gamification.Services;
using ValleRia.Games.Gamification.Events;

namespace ValleRia.Unity.Games.Leaderboards
{
    /// <summary>
    /// Implements the IGameCircleLeaderboardsHandler interface. Note that Leaderboards are still
    /// native Unity3D code, so an instance of this class will never run in real life, this is
    /// just meant to exist so that all the parameters are matched on all platforms.
    /// </summary>
    public class GameCircleHandler : EventDispatcher, IGameCircleLeaderboardsHandler
    {
        #region constructor

        /// <summary>
        /// No setup is done. Every member of this handler either does nothing or only forwards to
        /// another member.
        /// </summary>
        public GameCircleHandler()
        {
        }

        #endregion

        #region submit to

        /// <summary>
        /// Submits a score for a player to a leaderboard.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        /// <param name="_score">the score to post as long</param>
        public void SubmitTo(string _id, long _score)
        {
        }

        /// <summary>
        /// Submits a score for a player to a leaderboard.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        /// <param name="_time">the score to post as a TimeSpan</param>
        public void SubmitTo(string _id, System.TimeSpan _time)
        {
        }

        #endregion

        #region present on screen

        /// <summary>
        /// Tells the service to present a leaderboard on screen.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        public void PresentOnScreen(string _id)
        {
             // Every id goes to the same root view, because this class has no per-leaderboard
             // display.
             PresentRootOnScreen();
        }

        /// <summary>
        /// Tells the service to present its root leaderboard on screen.
        /// </summary>
        public void PresentRootOnScreen()
        {
        }

        #endregion

        #region private

        /// <summary>
        /// The result event is never raised here, since both SubmitTo overloads are empty. A caller
        /// waiting for LeaderboardsSubmitResultEvent from this handler will never receive one.
        /// </summary>
        private void BroadcastResult(string _leaderboardID, long _score, bool _success)
        {
            DispatchEvent(new LeaderboardsSubmitResultEvent(_leaderboardID, _score, _success));
        }

        #endregion
    }
}
