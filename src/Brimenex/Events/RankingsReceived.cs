/*
 * Event carrying a ranking container together with the request type that produced it, so listeners
 * can tell which kind of leaderboard query the rankings answer.
 */
using Brimenex.Core;
using Brimenex.Leaderboards;
using Brimenex.Commands;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class RankingsReceived : Event
	{
		public const string EVENT_ID = "RankingsReceived";

		private RankingInfoContainer m_rankings;
		private LeaderboardRankingParams.RequestType m_type;

		public RankingsReceived(RankingInfoContainer _rankings, LeaderboardRankingParams.RequestType _type) : base(EVENT_ID)
		{
			m_rankings = _rankings;
			m_type = _type;
		}
		
		public RankingInfoContainer Rankings { get { return m_rankings; } }
		public LeaderboardRankingParams.RequestType RequestType { get { return m_type; } }

		public override string ToString()
		{
			// Prints both values under the label RankingInfoContainer.
			return string.Format("[RankingInfoContainer: Rankings={0} RequestType={1}]", Rankings, RequestType);
		}
	}
}
