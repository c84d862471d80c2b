/*
 * Submits a minigame ID and score to the leaderboard service and finishes as soon as that call
 * returns.
 */
using System;
using ValleRia.Actions;

namespace ZENLALIA.Flow.Results
{
    /// <summary>
    /// Action to submit score to leaderboards
    /// </summary>
    public class SubmitMinigameLeaderboardsAction : AbstractAction
    {
        private string m_gameID;
        private int m_score;

        /// <summary>
        /// Both values are captured here, so the submitted score is the one known when the action
        /// was built.
        /// </summary>
        public SubmitMinigameLeaderboardsAction(string _gameID, int _score)
        {
            m_gameID = _gameID;
            m_score = _score;
        }

        protected override void ExecuteNow()
        {
            // Submit minigame leaderboard
            ZENLALIALeaderboards.instance.SubmitMinigameLeaderboards(m_gameID, m_score);
            Finish();
        }
    }
}
