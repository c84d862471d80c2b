/*
 * Serves a fixed session list for each of a player's first daily boosts, indexed by the completed
 * boost count, and hands over to the wrapped generator once the lists run out.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZENLALIA
{
	public class InitiallyConstDailyBoostGenerator : IDailyBoostGenerator
    {
        private IInitialSessionFactory m_initialSessionFactory;
        private IHistoricalMetricsProvider m_metricsProvider;
        private IMinigameListGenerator m_generator;
        
        
        public InitiallyConstDailyBoostGenerator(IInitialSessionFactory _initialSessionFactory, IHistoricalMetricsProvider _metricsProvider, IMinigameListGenerator _generator)
        {
            m_initialSessionFactory = _initialSessionFactory;
            m_metricsProvider = _metricsProvider;
            m_generator = _generator;
        }
        
		public IList<string> GetSessionGames(int _total)
        {
            IList<string> specificGames = GetSpecificGames();
            if (specificGames == null)
            {
                return m_generator.GetSessionGames(_total);
            }
            // A fixed list is returned as it is, whatever _total asks for.
            return specificGames;
        }
        
        private IList<string> GetSpecificGames()
        {
            int total = m_metricsProvider.DailyBoostSessionsComplete;
            IEnumerable<IEnumerable<string>> sets = m_initialSessionFactory.InitialSessions;
            
            // With four sets: 2 completed returns the third set; 4 passes this check, but the loop
            // finds no index 4 and returns null; 5 returns null here. The sequence is enumerated
            // twice, once here and once in the loop.
            if (total > sets.ToList().Count)
            {
                return null;
            }

            int index = 0;
            foreach (IEnumerable<string> set in sets)
            {
                if (index++ == total)
                {
                    return set.ToList();
                }
            }

            return null;
        }

		public bool IsPersonalized
        {
			get
			{
			    // Reports false even when the wrapped generator is personalized.
			    return false;
			}
		}
	}
}
