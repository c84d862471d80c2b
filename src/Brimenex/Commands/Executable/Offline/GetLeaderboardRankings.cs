/*
 * Offline rankings request that does no lookup. It answers at once with an empty
 * RankingInfoContainer, tagged with the request type from the command's LeaderboardRankingParams.
 */
using Brimenex.Events;
using Brimenex.Leaderboards;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Offline
{
	public class GetLeaderboardRankings : BasicExecutableCommand 
	{	
		public GetLeaderboardRankings(BasicCommand _cmd , IEventDispatcher _eventDispatcher) : base(_cmd , _eventDispatcher)
		{}

		public override void Execute()
		{
			LeaderboardRankingParams parms = GetParams<LeaderboardRankingParams>();

			m_eventDispatcher.DispatchEvent(new RankingsReceived(new RankingInfoContainer() , parms.ReqType));
		}
	}//class
}//namespace
