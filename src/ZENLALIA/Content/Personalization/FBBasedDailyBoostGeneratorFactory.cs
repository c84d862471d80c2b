/*
 * Picks the default daily boost generator from the connection status. A connected user gets a
 * personalized generator built from the weight config and the minigame info factory, and anyone
 * else gets a global deterministic one.
 */
namespace ZENLALIA.Content.Personalization
{
	public class FBBasedDailyBoostGeneratorFactory : AbstractDailyBoostGeneratorFactory
	{
		private IFBConnectStatusProvider m_statusProvider;
		private IWeightConfigProvider m_weightConfigProvider;
		private IMinigameCurrentInfoFactory m_infoFactory;

		public FBBasedDailyBoostGeneratorFactory(IFBConnectStatusProvider _statusProvider, IWeightConfigProvider _weightConfigProvider, IMinigameCurrentInfoFactory _infoFactory)
		{
			m_statusProvider = _statusProvider;
			m_weightConfigProvider = _weightConfigProvider;
			m_infoFactory = _infoFactory;
		}
		
		/// <summary>
		/// The status is read again on each call, so a change in connection affects the next
		/// generator created.
		/// </summary>
		protected override IDailyBoostGenerator GetDefaultGenerator ()
		{
			if (m_statusProvider.IsConnected)
			{
				return new PersonalizedDailyBoostGenerator(m_weightConfigProvider, m_infoFactory);
			}
			else
			{
				return new GlobalDeterministicDailyBoostGenerator();
			}
		}
	}
}
