/*
 * Chooses the default daily boost generator when CreateGenerator runs: a personalized generator
 * built from the weight config and minigame info factory if the determiner says so, otherwise the
 * global deterministic one. The determiner is asked afresh on each call, so a player whose status
 * changes gets a different default the next time.
 */
namespace ZENLALIA
{
	namespace Content
	{
		namespace Personalization
		{
			public class StandardDailyBoostGeneratorFactory : AbstractDailyBoostGeneratorFactory
			{
                private IPersonalizationDeterminer m_statusProvider;
                private IWeightConfigProvider m_weightConfigProvider;
                private IMinigameCurrentInfoFactory m_infoFactory;
				
				public StandardDailyBoostGeneratorFactory(IPersonalizationDeterminer _statusProvider, IWeightConfigProvider _weightConfigProvider, IMinigameCurrentInfoFactory _infoFactory)
				{
                    m_statusProvider = _statusProvider;
                    m_weightConfigProvider = _weightConfigProvider;
                    m_infoFactory = _infoFactory;
				}
				
                protected override IDailyBoostGenerator GetDefaultGenerator()
                {
        			if (m_statusProvider.IsPersonalized)
        			{
                        return new PersonalizedDailyBoostGenerator(m_weightConfigProvider, m_infoFactory);
        			}
        			return new GlobalDeterministicDailyBoostGenerator();
                }
			}
		}
	}
}
