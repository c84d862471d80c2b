/*
 * Composite checker that activates a migration only when every child checker agrees. It stops at
 * the first child that refuses and logs that child.
 */
using ValleRia.Logging;

namespace Brimenex.Migration
{
    public class ANDMigrationChecker : AbstractCompositeMigrationChecker
    {
        public ANDMigrationChecker( params IMigrationActiveChecker[] _checkers ) : base( _checkers )
        {

        }


        public override bool ShouldActivateMigration
        {
            get
            {
                foreach( var checker in AllCheckers )
                {
                    // Later checkers are not evaluated after a refusal. An empty list passes and
                    // logs that all checkers passed.
                    if( ! checker.ShouldActivateMigration )
                    {
                        Logger.Info( "Migration blocked by checker:" + checker );
                        return false;
                    }
                }

                Logger.Info( "All checkers passed" );
                return true;
            }
        }
    }
}
