/*
 * Composite checker that activates when any child checker does, returning at the first one that
 * passes. With no children, it never activates.
 */
namespace Brimenex.Migration
{
    public class ORMigrationChecker : AbstractCompositeMigrationChecker
    {
        public ORMigrationChecker( params IMigrationActiveChecker[] _checkers ) : base( _checkers )
        {
        }


        public override bool ShouldActivateMigration
        {
            get
            {
                foreach( var checker in AllCheckers )
                {
                    // Later checkers are not evaluated once one of them passes.
                    if( checker.ShouldActivateMigration )
                        return true;
                }

                return false;
            }
        }
    }
}
