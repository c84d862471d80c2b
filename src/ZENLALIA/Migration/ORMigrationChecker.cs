/*
 * Combines other checkers with a logical OR. It returns true at the first checker that allows,
 * without reading the rest, and false when none allows or the list is empty.
 */
namespace ZENLALIA.Migration
{
    public class ORMigrationChecker : AbstractCompositeMigrationChecker
    {
        public ORMigrationChecker ( params IMigrationActiveChecker[] _checkers ) : base( _checkers )
        {}

        public override bool ShouldActivateMigration
        {
            get
            {
                foreach ( var checker in AllCheckers )
                {
                    if ( checker.ShouldActivateMigration )
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
