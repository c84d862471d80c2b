/*
 * Takes initial sessions from the daily_boost_initial_sessions runtime variable, passing null as
 * its fallback value so the wrapped factory is used when the variable is absent.
 */
using Brimenex.Core;


namespace ZENLALIA
{
	public class LumBasedInitialSessionFactory : AbstractSessionFactoryUnserializer
    {
		public LumBasedInitialSessionFactory(IInitialSessionFactory _factory) : base(_factory)
		{
		}
		
        protected override string SerializedString
        {
			get
			{
			    return Luminus.Instance.GetRuntimeEnvironmentVar("daily_boost_initial_sessions", null);
			}
		}
	}
}
