/*
 * Starts every child at once and counts their completions, finishing when the count reaches the
 * number of children. It registers itself as a listener on each child before executing it and
 * removes itself as each child completes. Its State is derived from that counter and from
 * StateIfEmpty rather than from the base state field. An empty composite finishes as soon as it is
 * executed.
 */
using System.Linq;
using ValleRia.Events;
using System;
using System.Collections.Generic;

namespace ValleRia.Actions
{
    /// <summary>
    /// A composite action, which executes a number of subactions in parallel.
    /// When finished, the state of the subactions is undefined, it could be complete, empty or they could have been aborted.
    /// </summary>
    public sealed class ConcurrentCompositeAction : AbstractCompositeAction, IEventReceiver
    {
        private int m_completeActions;

        #region Construction

        public ConcurrentCompositeAction(IList<IAction> _actions) : base(_actions)
        {
            m_completeActions = 0;
        }

        /// <summary>
        /// ToList copies the params array into a new list, which becomes the composite's child
        /// list.
        /// </summary>
        public ConcurrentCompositeAction(params IAction[] _actions) : this(_actions.ToList())
        {
        }

        #endregion

        #region Overridden AbstractAction functions

        protected override void ExecuteNow()
        {
            m_completeActions = 0;
            // Set to Executing so State reports Executing while no child has completed yet.
            SetStateIfEmpty(ActionState.Executing);

            if (Actions.Count == 0)
            {
                // With no children no completion would ever arrive, so the composite finishes
                // here; WillFinishCustom then makes State read Complete.
                Finish();
                return;
            }

            foreach (var action in Actions)
            {
                // The listener is added before Execute, so a child that finishes synchronously
                // inside Execute is still counted.
                action.AddListener(this);
                action.Execute();
            }
        }

        /// <summary>
        /// For 3 children: 0 done gives StateIfEmpty (NotStarted before execution, Executing during
        /// it), 1 or 2 done give Executing, and 3 done give Complete.
        /// </summary>
        public override ActionState State
        {
            get
            {
                if (Actions.Count == 0)
                {
                    return StateIfEmpty;
                }
                if (m_completeActions == Actions.Count)
                {
                    return ActionState.Complete;
                }
                if (m_completeActions == 0)
                {
                    return StateIfEmpty;
                }
                return ActionState.Executing;
            }
        }

        protected override void WillFinishCustom()
        {
            SetStateIfEmpty(ActionState.Complete);
        }

        public override void Reset()
        {
            m_completeActions = 0;
            SetStateIfEmpty(ActionState.NotStarted);
            base.Reset();
        }

        #endregion
        #region Overridden AbstractCompositeAction functions

        protected override void HandleCompletedAction(IAction _action)
        {
            // The child is detached so that its later events no longer reach this composite.
            _action.RemoveListener(this);
            ++m_completeActions;
            // With 2 children, the second completion brings the count to 2 and finishes the
            // composite.
            if (m_completeActions >= Actions.Count)
            {
                Finish();
            }
        }

        protected override void ApplyNormalSpeed(bool _recursive)
        {
            foreach (var action in Actions)
            {
                // _recursive is not forwarded, so each child is switched using the default
                // recursion of this SetExecutionSpeed call.
                action.SetExecutionSpeed(ExecutionSpeed.Normal);
            }
        }

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            foreach (var action in Actions)
            {
                action.SetExecutionSpeed(ExecutionSpeed.FastForward);
            }
        }

        #endregion

        public override string ToString()
        {
            // Each child's ToString output is joined with commas, and the completion count follows
            // it.
            return String.Format("[ConcurrentCompositeAction: State={0} Actions={1} Completed={2}]", State, String.Join(", ", Actions.ToList().ConvertAll(x => x.ToString()).ToArray()), m_completeActions);
        }
    }
}
