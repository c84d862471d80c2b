/*
 * Keeps migrations in insertion order, each paired with the checker that decides whether it
 * applies. Each migration is supplied through a factory.
 */
using System.Collections.Generic;
using System.Linq;
using ValleRia.Utils;

namespace ZENLALIA.Migration
{
    public class CompositeMigrationListProvider : IMigrationListProvider
    {
        private List<Pair<IMigrationActiveChecker, IMigrationFactory>> m_migrations;
        
        public CompositeMigrationListProvider()
        {
            m_migrations = new List<Pair<IMigrationActiveChecker, IMigrationFactory>>();
        }
        
        public void Add( IMigrationActiveChecker _checker , IMigration _migration  )
        {
            // A ready-made migration is wrapped in SimpleMigrationFactory, so both Add overloads
            // store the same pair type.
            Add ( _checker , new SimpleMigrationFactory ( _migration ) );
        }
        
        public void Add( IMigrationActiveChecker _checker , IMigrationFactory _factory  )
        {
            m_migrations.Add(Pair.Create(_checker, _factory));
        }

	    
        public IList<IMigration> GetActiveMigrationsByPolicy(MigrationLoginPolicy _policy)
        {
            // Every pair's checker is read on each call, before the login policy is looked at.
            // Factories are asked only for pairs that pass, and the policy filter comes last. So a
            // checker also runs for migrations of the other policy.
            return m_migrations.Where(pair => pair.First.ShouldActivateMigration).ToList().ConvertAll(pair => pair.Second.Migration).Where( item => item.LoginPolicy == _policy).ToList();
        }
    }
}
