/*
 * Pairs a response status with a leaderboard rankings container and serializes it under the "data"
 * key of the base response's dictionary.
 */
using System.Collections.Generic;

using ValleRia.Serialization;

using Brimenex.Leaderboards;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseLeaderboardRankings : ServerResponseBasic {
		private RankingInfoContainer m_rankings;

		public ServerResponseLeaderboardRankings(
			ServerResponseStatus _status,
			RankingInfoContainer _container
		) : base(_status) {
			m_rankings = _container;
		}

		public RankingInfoContainer Rankings {
			get {
				return m_rankings;
			}
		}

		public override SerializationData GetSerializationData ()
		{
			Dictionary<string, object> data = base.GetSerializationData().Data as Dictionary<string, object>;

			// The key here is "data", unlike the "metrics" key used by the game metrics response.
			data.Add("data", m_rankings);

			return new SerializationData(data);
		}
	}
}
