/*
 * A checker whose property returns true on every read, so the migration paired with it is always
 * active.
 */
namespace ZENLALIA.Migration
{
    public class AlwaysTrueMigrationChecker : IMigrationActiveChecker
    {
        public AlwaysTrueMigrationChecker ()
        {}

        public bool ShouldActivateMigration
        {
            get
            {
                return true;
            }
        }
    }
}
