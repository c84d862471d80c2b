/*
 * Factory that returns the same migration instance it was built with on every read.
 */
namespace Brimenex.Migration
{
  public class SimpleMigrationFactory : IMigrationFactory
  {
    IMigration m_migration;

    public SimpleMigrationFactory (IMigration _migration)
    {
      m_migration = _migration;
    }

    public IMigration Migration {
      get { return m_migration; }
    }
  }
}
