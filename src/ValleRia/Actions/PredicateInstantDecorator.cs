/*
 * Always executes the decorated action. It then finishes at once if the predicate is null or
 * returns true; otherwise it waits for the decorated action's ActionComplete.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Actions
{
    /// <summary>
    /// A variant of the predicate decorator, that will always execute the decorated action.
    /// </summary>
    /// <seealso cref="ValleRia.Actions.InstantDecorator"/>
    public class PredicateInstantDecorator : AbstractActionDecorator
    {
        #region Fields

        private Func<bool> m_predicate;

        #endregion

        #region Construction

        public PredicateInstantDecorator(IAction _action, Func<bool> _predicate) : base(_action)
        {
            m_predicate = _predicate;
        }

        #endregion

        #region AbstractAction hooks

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            // Fast forward is passed to the decorated action regardless of its state.
            DecoratedAction.FastForward(_recursive);
        }

        protected override void ExecuteNow()
        {
            ExecuteDecoratedAction();
            // The predicate is checked once, right after the decorated action has been started.
            if (m_predicate == null || m_predicate())
            {
                Finish();
            }
            else
            {
                DispatchHelper<ActionComplete>.ListenOnce(DecoratedAction, (ev) => Finish());
            }
        }
        #endregion
    }
}
