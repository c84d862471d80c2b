/*
 * Hands CollectMigration a fixed name and "StatsGift". Its checker combines a missing-resource
 * test with a first-version range test.
 */
using ValleRia.Core;

namespace ZENLALIA.Migration.CrossPlatform
{
    public class StatsMigration : CollectMigration
    {
        //Constructor
        public StatsMigration()
            : base("crossplatform_unlockStatsForEarlyAdopters", "StatsGift")
        {
        }

        //Methods

        public IMigrationActiveChecker GetChecker()
        {
            var checkers = new IMigrationActiveChecker[]
            {
                //Missing the Stats resource
                new MissingResourceMigrationChecker("Stats"),

                //For versions 2.0.0 up to and including 2.0.4
                new FirstVersionBasedMigrationChecker("2.0.0", "2.0.4", VersionLimitPolicy.Inclusive, VersionLimitPolicy.Inclusive)
            };

            // Both checkers are wrapped in one ANDMigrationChecker. A user who first ran 2.0.2 and
            // lacks "Stats" matches, while a user who first ran 2.0.5 does not.
            return new ANDMigrationChecker(checkers);
        }
    }
}
