/*
 * Gates offer display on play count: each check compares the number of minigame games the
 * historical metrics service reports for this version with the minimum given at construction, logs
 * the outcome and returns it.
 */
using ValleRia.Logging;
using ValleRia.Offers;
using ValleRia.Application;

namespace ZENLALIA.Offers
{
	public class GameUsageAvailDisplayFilter : IOfferDisplayFilter
	{

		private int m_minGames;

		private IHistoricalMetricsProvider Provider
		{
			get
			{
				// The service is looked up again on every access rather than held in a field.
				return ValleRia.Application.ServicesByType.GetService<IHistoricalMetricsProvider>();
			}
		}

		public GameUsageAvailDisplayFilter(int _minGames)
		{
			m_minGames = _minGames;

		}
		public bool ShoulDisplayOffer(Offer _offer)
		{
			int gamesPlayed = Provider.GetTimesPlayedAnyMinigameInThisVersion();
			// Inclusive test: with a minimum of 3, exactly 3 games played allows the offer, while
			// 2 hides it.
			bool allow = gamesPlayed >= m_minGames;
			Logger.Info("Applying "+this
				+". Games played in v2: " + gamesPlayed
				+". Will allow the offer to be displayed: "+allow);
			return allow;
		}

		public override string ToString()
		{
			return string.Format("[GameUsageAvailDisplayFilter MinGamesPlayed={0}]", m_minGames);
		}
	}
}
