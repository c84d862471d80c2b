/*
 * Checker that always allows its migration, for entries meant to run unconditionally.
 */
namespace Brimenex.Migration
{
    public class AlwaysTrueMigrationChecker : IMigrationActiveChecker
    {
        public AlwaysTrueMigrationChecker()
        {
        }

        public bool ShouldActivateMigration => true;
    }
}
