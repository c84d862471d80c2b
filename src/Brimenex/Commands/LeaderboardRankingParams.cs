using ValleRia.Collections;
using ValleRia.Utils;
using System.Collections.Generic;
using System.Linq;


namespace Brimenex.Commands
{
	///<summary>
	/// Query parameters for querying rankings in relation to a player submitting some metrics 
	/// and/or checking ranking of all players on leaderboard.
	///</summary>
	public class LeaderboardRankingParams : AbstractCommandParams
	{
		public enum RequestType
		{
			ExistingScores,
			NewScoreOnLeaderboard
		}

		/// <summary>
		/// The list passed in is kept as is rather than copied, so later changes by the caller show
		/// through.
		/// </summary>
		readonly IList<Pair<string, float>> m_leaderboardParams;
		readonly RequestType m_requestType;

		public LeaderboardRankingParams(IList<Pair<string, float>> _leaderboardParams)
		{
			m_leaderboardParams = _leaderboardParams;
			m_requestType = RequestType.ExistingScores;
		}

		/// <summary>
		/// Each name is paired with -1 as its score, because ExistingScores requests do not use the
		/// score.
		/// </summary>
		public LeaderboardRankingParams(IList<string> _leaderboardParams)
		{
			this.m_leaderboardParams = _leaderboardParams.
				ToList().ConvertAll(
					item => new Pair<string, float>(item, -1.0f)
				).ToList();			
			m_requestType = RequestType.ExistingScores;
		}

		/// <summary>
		/// Only this constructor produces NewScoreOnLeaderboard, and it always holds exactly one
		/// leaderboard with its score.
		/// </summary>
		public LeaderboardRankingParams(string _leaderboard, float _score)
		{
			m_leaderboardParams = new List<Pair<string, float>>() { new Pair<string, float>(_leaderboard, _score) };
			m_requestType = RequestType.NewScoreOnLeaderboard;
		}

		///<summary>
		/// Hold the information on which leaderboards to query and with what score to do so, if reference score is set.
		///</summary>
		public IList<Pair<string, float>> LeaderboardParams
		{
			get
			{
				return m_leaderboardParams;
			}
		}

		///<summary>
		/// Get type of request. ExistingScores if the request is only for all online players ranking on a leaderboard.
		/// The number of params should then be 1 and the Float is unset and should simply be ignored,
		///
		/// NewScoreOnLeaderboard if there is a single player score that we need trigger additional checks for on the server.
		///</summary>
		public RequestType ReqType
		{
			get
			{
				return m_requestType;
			}
		}

		public override string ToString()
		{
			return string.Format("[LeaderboardRankingParams: LeaderboardParams={0}, ReqType={1}]", LeaderboardParams.Dump(), ReqType);
		}

	}

}
