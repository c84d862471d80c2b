/*
 * Wraps a delegate as a checker, and the delegate runs on every read, so the result follows
 * current state. The optional name appears only in ToString, for log lines such as the AND
 * checker's.
 */
using System;

namespace ZENLALIA.Migration
{
    public class PredicateBasedMigrationChecker : IMigrationActiveChecker
    {
        private Func<bool> m_predicate;

        private string m_name;
        
        public PredicateBasedMigrationChecker ( Func<bool> _predicate , string _name=null )
        {
            m_predicate = _predicate;
            m_name = _name;
        }

        public string Name
        {
            get { return m_name; }
        }
	
        public bool ShouldActivateMigration
        {
            get
            { 
                return m_predicate();
            }
        }

        public override string ToString()
        {
            return $"[PredicateBasedMigrationChecker: Name={Name}]";
        }
    }
}
