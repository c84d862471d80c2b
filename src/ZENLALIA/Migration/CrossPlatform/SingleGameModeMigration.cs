/*
 * Hands CollectMigration a fixed migration name and "SingleGameMode", and supplies a checker that
 * matches while the "SingleGameMode" resource is missing.
 */
namespace ZENLALIA.Migration.CrossPlatform
{
	public class SingleGameModeMigration : CollectMigration
	{
		public SingleGameModeMigration()
			: base("crossplatform_unlockSingleGameModeForAll", "SingleGameMode")
		{
		}

		public IMigrationActiveChecker GetChecker()
		{
			return new MissingResourceMigrationChecker("SingleGameMode");
		}
	}
}
