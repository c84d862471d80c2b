using Brimenex.GameMetrics;
using Brimenex.State;

namespace ZENLALIA
{
	public class StandardProgressStatsProviderFactory : IProgressStatsProviderFactory
	{
		/*! \brief This constant controls the number of games per minigame a user has to play before her skill rank can change in that minigame. */
		const int m_minGamesBeforeChangingSkillRank = 2;


		public StandardProgressStatsProviderFactory()
		{
		}

		public IProgressStatsProvider CreateRealProvider()
		{
			// The live provider keeps the skill rank fixed until two games of a minigame have been
			// played.
			return new InitiallyConstSkillRankProgressStatsProvider(new LumMetricsProgressStatsProvider(), m_minGamesBeforeChangingSkillRank);
		}

		public IProgressStatsProvider CreateDryRunProvider(MetricsContainer _metrics, IResourceCollection _state)
		{
			// The dry run reads the supplied metrics and state but applies the same two-game
			// threshold.
			return new InitiallyConstSkillRankProgressStatsProvider(new LumMetricsProgressStatsProvider(new SimpleMetricsProvider(_metrics), _state), m_minGamesBeforeChangingSkillRank);
		}
	}
}
