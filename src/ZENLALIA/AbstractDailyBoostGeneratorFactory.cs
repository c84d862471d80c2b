/*
 * CreateGenerator wraps the subclass's default generator so a player's first sessions come from
 * fixed lists, the runtime variable if set, else the built-in constants, picked by completed
 * session count.
 */
using ValleRia.Application;


namespace ZENLALIA
{
	public abstract class AbstractDailyBoostGeneratorFactory : IDailyBoostGeneratorFactory
	{
		protected AbstractDailyBoostGeneratorFactory()
		{
		}
		
        public IDailyBoostGenerator CreateGenerator()
        {
            return new InitiallyConstDailyBoostGenerator(new LumBasedInitialSessionFactory(new ConstInitialSessionFactory()), ServicesByType.GetService<IHistoricalMetricsProvider>(), GetDefaultGenerator());
        }
        
        protected abstract IDailyBoostGenerator GetDefaultGenerator();
	}
}
