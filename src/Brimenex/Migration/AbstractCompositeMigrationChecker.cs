/*
 * Base for checkers that combine several child checkers. It owns the list and lets subclasses read
 * it through AllCheckers, while each subclass supplies the combining rule.
 */
using System.Collections.Generic;


namespace Brimenex.Migration
{
    public abstract class AbstractCompositeMigrationChecker : IMigrationActiveChecker
    {
        IList<IMigrationActiveChecker> m_checkers;


        public abstract bool ShouldActivateMigration { get; }


        public AbstractCompositeMigrationChecker() : this( new List<IMigrationActiveChecker>() )
        {

        }


        /// <summary>
        /// The params array is copied into a new List, so AddChecker can grow it.
        /// </summary>
        public AbstractCompositeMigrationChecker( params IMigrationActiveChecker[] _checkers ) : this( new List<IMigrationActiveChecker>( _checkers ) )
        {

        }


        public AbstractCompositeMigrationChecker( IList<IMigrationActiveChecker> _checkers )
        {
            // The IList overload keeps the caller's own list, so later changes the caller makes to
            // it also change this checker.
            m_checkers = _checkers;
        }
        
        
        public void AddChecker( IMigrationActiveChecker _checker )
        {
            m_checkers.Add( _checker );
        }


        protected IList<IMigrationActiveChecker> AllCheckers  => m_checkers;
    }
}
