/*
 * Keeps an ordered list of checker and factory pairs. On request, it builds the migrations whose
 * checker is active and whose login policy matches the requested one.
 */
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using ValleRia.Utils;


namespace Brimenex.Migration
{
    /// <summary>
    /// Provides migrations based on the state of the activeness checkers.
    /// </summary>
    public class CompositeMigrationListProvider : IMigrationListProvider
    {
        List<Pair<IMigrationActiveChecker, IMigrationFactory>> m_migrations;


        public CompositeMigrationListProvider()
        {
            m_migrations = new List<Pair<IMigrationActiveChecker, IMigrationFactory>>();
        }


        public void Add( IMigrationActiveChecker _checker, IMigration _migration )
        {
            // A ready-made migration is wrapped in a SimpleMigrationFactory, so both overloads
            // store the same pair type.
            Add( _checker, new SimpleMigrationFactory( _migration ) );
        }


        public void Add( IMigrationActiveChecker _checker, IMigrationFactory _factory )
        {
            m_migrations.Add( Pair.Create( _checker, _factory ) );
        }


        public IList<IMigration> GetActiveMigrationsByPolicy( MigrationLoginPolicy _policy )
        {
            // Checkers are evaluated on every call, before the policy filter. Because of this,
            // every active pair's factory is asked for its Migration, even when that migration's
            // policy does not match. Results keep insertion order.
            return m_migrations.Where( pair => pair.First.ShouldActivateMigration )
                .ToList()
                .ConvertAll( pair => pair.Second.Migration )
                .Where( ( item ) => item.LoginPolicy == _policy )
                .ToList();
        }
    }
}
