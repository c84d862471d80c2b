/*
 * Evaluates a predicate on each execution and runs either the success or the failure action
 * through HandleSuccess or HandleFailure. This action finishes when the chosen action completes.
 */
using System;

namespace ValleRia.Actions
{
    /// <summary>
    /// This action executes a success action if the predicate returns true, otherwise it executes a failure action.
    /// </summary>
    public class PredicateBasedDualAction : AbstractDualResultAction
    {
        private Func<bool> m_predicate;

        public PredicateBasedDualAction(Func<bool> _predicate, IAction _successAction, IAction _failureAction) : base(_successAction, _failureAction)
        {
            m_predicate = _predicate;
        }

        /// <summary>
        /// The failure branch becomes a NullAction, which finishes as soon as it executes.
        /// </summary>
        public PredicateBasedDualAction(Func<bool> _predicate, IAction _successAction) : this(_predicate, _successAction, new NullAction())
        {
        }

        /// <summary>
        /// This overload and the next one only reorder the arguments.
        /// </summary>
        public PredicateBasedDualAction(IAction _successAction, IAction _failureAction, Func<bool> _predicate) : this(_predicate, _successAction, _failureAction)
        {
        }

        public PredicateBasedDualAction(IAction _successAction, Func<bool> _predicate) : this(_predicate, _successAction)
        {
        }

        protected override void ExecuteNow()
        {
            // The predicate is called on every execution; a null predicate throws here.
            if (m_predicate())
            {
                HandleSuccess();
            }
            else
            {
                HandleFailure();
            }
        }
    }
}
