using System;

namespace ValleRia.Actions
{
    /// <summary>
    /// A predicate based decorator only executes the underlying action if the predicate yields true.
    /// If the decorated action is not executed then the state of the predicate decorator will be complete.
    /// </summary>
    public class PredicateBasedDecorator : AbstractActionDecorator
    {
        #region Fields

        private Func<bool> m_predicate;

        #endregion

        #region Construction

        public PredicateBasedDecorator(IAction _action, Func<bool> _predicate) : base(_action)
        {
            m_predicate = _predicate;
        }

        #endregion

        #region AbstractAction hooks

        /// <summary>
        /// Fast-forward always goes to the decorated action, even if it never runs.
        /// </summary>
        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            DecoratedAction.FastForward(_recursive);
        }

        protected override void ExecuteNow()
        {
            // A null predicate counts as false: the decorated action is skipped.
            if (m_predicate == null)
            {
                Finish();
                return;
            }

            if (m_predicate())
            {
                ExecuteDecoratedAction();
            }
            else
            {
                Finish();
            }
        }
        #endregion
    }
}
