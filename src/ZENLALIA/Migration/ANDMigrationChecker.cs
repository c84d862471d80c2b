/*
 * Combines other checkers with a logical AND. It reads them in list order, logs the first one that
 * refuses and returns false there, so later checkers are never read. An empty list logs that all
 * passed and returns true.
 */
using ValleRia.Logging;

namespace ZENLALIA.Migration
{
    public class ANDMigrationChecker : AbstractCompositeMigrationChecker
    {
        public ANDMigrationChecker ( params IMigrationActiveChecker[] _checkers ) : base( _checkers )
        {}

        public override bool ShouldActivateMigration
        {
            get
            {
                foreach ( var checker in AllCheckers )
                {
                    if ( ! checker.ShouldActivateMigration )
                    {
                        Logger.Info("Migration blocked by checker:"+checker);
                        return false;
                    }
                }

                Logger.Info("All checkers passed");
                return true;
            }
        }
    }
}
