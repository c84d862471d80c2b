/*
 * Combines several migrations, each guarded by a checker. Reading Migration returns the migration
 * of the first pair, in the order they were added, whose checker says it should activate, or null
 * when none does. Add returns the same instance, so calls can be chained.
 */
using System.Collections.Generic;
using ValleRia.Utils;

namespace ZENLALIA.Migration
{
	public class CompositeMigrationFactory : IMigrationFactory 
	{
		private List<Pair<IMigrationActiveChecker, IMigrationFactory>> m_migrations;

		public CompositeMigrationFactory()
		{
			m_migrations = new List<Pair<IMigrationActiveChecker, IMigrationFactory>>();
		}

		/// <summary>
		/// A fixed migration is wrapped in a private factory that always returns that same
		/// migration.
		/// </summary>
		public CompositeMigrationFactory Add(IMigrationActiveChecker _checker, IMigration _migration)
		{
			return Add (_checker, new MigrationFactory (_migration));
		}

		public CompositeMigrationFactory Add(IMigrationActiveChecker _checker, IMigrationFactory _factory)
		{
			m_migrations.Add(Pair.Create(_checker, _factory));
			return this;
		}

		public IMigration Migration
		{
			get
			{
				foreach (var migration in m_migrations)
				{
					if (migration.First.ShouldActivateMigration)
					{
						return migration.Second.Migration;
					}
				}
				return null;
			}
		}

		private class MigrationFactory : IMigrationFactory
		{
			private IMigration m_migration;

			public MigrationFactory (IMigration _migration)
			{
				m_migration = _migration;
			}

			public IMigration Migration 
			{
				get { 
					return m_migration;
				}
			}
		}
	}
}
