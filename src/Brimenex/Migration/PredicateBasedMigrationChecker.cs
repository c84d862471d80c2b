/*
 * Wraps a caller-supplied function as a migration checker, invoking it on every read of
 * ShouldActivateMigration.
 */
using System;

namespace Brimenex.Migration
{
    public class PredicateBasedMigrationChecker : IMigrationActiveChecker
    {
        private Func<bool> m_predicate;
        private string m_name;


        /// <summary>
        /// The optional name is used only by ToString, so the AND checker's log can say which
        /// predicate blocked a migration.
        /// </summary>
        public PredicateBasedMigrationChecker( Func<bool> _predicate, string _name = null )
        {
            m_predicate = _predicate;
            m_name = _name;
        }


        public string Name => m_name;


        public bool ShouldActivateMigration
        {
            get
            {
                return m_predicate.Invoke();
            }
        }


        public override string ToString()
        {
            return $"[PredicateBasedMigrationChecker: Name={Name}]";
        }
    }
}
