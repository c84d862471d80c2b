using System;
using ValleRia.Actions;

namespace ZENLALIA.Flow.Results
{
    /// <summary>
    /// Action to submit score to leaderboards
    /// </summary>
    public class SubmitWorkoutLeaderboardsAction : AbstractAction
    {
        private int m_totalScore;

        public SubmitWorkoutLeaderboardsAction(int _totalScore)
        {
            m_totalScore = _totalScore;
        }

        /// <summary>
        /// Finishes straight after handing the total to the leaderboard singleton, without waiting
        /// for a reply.
        /// </summary>
        protected override void ExecuteNow()
		{
            // Submit workout leaderboards
            ZENLALIALeaderboards.instance.SubmitWorkoutLeaderboard(m_totalScore);
            Finish();
        }
    }
}
