using System;
using ValleRia.Events;
using ValleRia.Games.Gamification.Services;
using ValleRia.Games.Gamification.Events;

namespace ValleRia.Unity.Games.Leaderboards
{
    /// <summary>
    /// Implements the IGooglePlayLeaderboardsHandler interface.
    /// </summary>
    public class GooglePlayHandler : EventDispatcher, IGooglePlayLeaderboardsHandler
    {
        #region constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        public GooglePlayHandler()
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
            // The result arrives later through the plugin callback. The event is dispatched from
            // that callback, not before this method returns.
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(_score, _id, (bool success) =>
            {
                // The event carries the same id and score that were passed in, so listeners can
                // match the result to the request.
                BroadcastResult(success, _id, _score);
            });
        }

        /// <summary>
        /// Submits a score for a player to a leaderboard.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        /// <param name="_time">the score to post as a TimeSpan</param>
        public void SubmitTo(string _id, System.TimeSpan _time)
        {
            // The cast truncates toward zero, so fractions of a second are dropped. For example,
            // 83.9 seconds is posted as 83. A negative TimeSpan gives a negative score.
            long seconds = (long)_time.TotalSeconds;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(seconds, _id, (bool success) =>
            {
                // The broadcast score is the truncated seconds value that was actually posted, not
                // the TimeSpan.
                BroadcastResult(success, _id, seconds);
            });
        }

        #endregion

        #region present on screen

        /// <summary>
        /// Tells the service to present a leaderboard on screen.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        public void PresentOnScreen(string _id)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(_id);
        }

        /// <summary>
        /// Tells the service to present its root leaderboard on screen.
        /// </summary>
        public void PresentRootOnScreen()
        {
            // Calling it with no argument opens the plugin's list of all leaderboards rather than
            // a single board.
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        #endregion

        #region submit to (no longer in ILeaderboardsHandler)

        /// <summary>
        /// Submits a score for a player to a leaderboard together with a score tag.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        /// <param name="_score">the score to post as long</param>
        public void SubmitTo(string _id, long _score, string _scoreTag)
        {
            // warning: this is currently not supported by the Google Play Unity SDK
            throw new NotSupportedException("Submitting a score together with a tag is not currently supported. Use SubmitTo(id, score) instead.");
        }

        /// <summary>
        /// Submits a score for a player to a leaderboard together with a score tag.
        /// </summary>
        /// <param name="_id">the leaderboard id</param>
        /// <param name="_time">the score to post as a TimeSpan</param>
        public void SubmitTo(string _id, System.TimeSpan _time, string _scoreTag)
        {
            // warning: this is currently not supported by the Google Play Unity SDK
            throw new NotSupportedException("Submitting a time score together with a tag is not currently supported. Use SubmitTo(id, score) instead.");
        }

        #endregion

        #region private

        /// <summary>
        /// The parameter order differs from the event constructor (success first here, last there).
        /// Reorder carefully when changing either one.
        /// </summary>
        private void BroadcastResult(bool _success, string _leaderboardID, long _score)
        {
            DispatchEvent(new LeaderboardsSubmitResultEvent(_leaderboardID, _score, _success));
        }

        #endregion
    }
}
