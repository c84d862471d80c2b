/*
 * Holds one migration passed in at construction and returns that same instance from Migration on
 * every read.
 */
namespace ZENLALIA.Migration
{
	public class SimpleMigrationFactory : IMigrationFactory
	{
		// Members

		private IMigration m_migration;

		// Life cycle

		public SimpleMigrationFactory(IMigration _migration)
		{
			m_migration = _migration;
		}

		// IMigrationFactory

		public IMigration Migration
		{
			get { return m_migration; }
		}
	}
}
