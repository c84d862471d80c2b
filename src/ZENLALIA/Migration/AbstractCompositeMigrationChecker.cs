/*
 * Base for checkers that combine other checkers. The child checkers live in one list that
 * subclasses read through AllCheckers to decide the combined result.
 */
using System.Collections.Generic;

namespace ZENLALIA.Migration
{
    public abstract class AbstractCompositeMigrationChecker : IMigrationActiveChecker
    {
        private IList<IMigrationActiveChecker> m_checkers;
        

        public AbstractCompositeMigrationChecker() : this ( new List<IMigrationActiveChecker>() )
        {}
        
        /// <summary>
        /// The params array is copied into a new List so AddChecker can grow it, which a fixed-size
        /// array could not do.
        /// </summary>
        public AbstractCompositeMigrationChecker ( params IMigrationActiveChecker[] _checkers ) 
                : this ( new List<IMigrationActiveChecker>( _checkers ) )
        {}

        /// <summary>
        /// Keeps the caller's list itself rather than copying it, so AddChecker also adds to that
        /// list.
        /// </summary>
        public AbstractCompositeMigrationChecker ( IList<IMigrationActiveChecker> _checkers )
        {
            m_checkers = _checkers;
        }
        
        public void AddChecker ( IMigrationActiveChecker _checker )
        {
            m_checkers.Add ( _checker );
        }

        protected IList<IMigrationActiveChecker> AllCheckers
        {
            get { return m_checkers; }
        }

        public abstract bool ShouldActivateMigration { get; }
    }
}
