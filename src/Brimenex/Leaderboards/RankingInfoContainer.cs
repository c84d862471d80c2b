using System.Collections.Generic;

namespace Brimenex.Leaderboards
{
	/// <summary>
	/// The rankings of one answer of the server, in the order received.
	/// </summary>
	public class RankingInfoContainer
	{
		private List<RankingInfo> m_rankings;

		public RankingInfoContainer()
		{
			m_rankings = new List<RankingInfo>();
		}

		public void Add(RankingInfo _info)
		{
			m_rankings.Add(_info);
		}

		public IList<RankingInfo> Rankings
		{
			get { return m_rankings; }
		}

		public override string ToString()
		{
			return string.Format("[RankingInfoContainer: Count={0}]", m_rankings.Count);
		}
	}
}
