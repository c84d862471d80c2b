/*
 * Holds a list of child actions and treats them as one action, which subclasses drive through
 * HandleCompletedAction. Reset and Abort cascade from the composite to every child. Child events
 * reach notify: ActionComplete goes to HandleCompletedAction, and every other event is dispatched
 * again from the composite, so its own listeners see it. Subclasses can set a StateIfEmpty value
 * to report a state when no child has completed. WillFinishCustom sets that value to Complete
 * before the base Finish dispatches ActionComplete.
 */
using System.Collections.Generic;
using ValleRia.Events;
using System;

namespace ValleRia.Actions
{
    /// <summary>
    /// Abstract base class to represent a composite of multiple actions.
    /// </summary>
    public abstract class AbstractCompositeAction : AbstractAction, IEventReceiver
    {
        private IList<IAction> m_actions;
        private ActionState m_stateIfEmpty;
        private bool m_aborted;

        #region Construction / destruction

        public AbstractCompositeAction() : this(new List<IAction>())
        {
        }

        public AbstractCompositeAction(IList<IAction> _actions) : base()
        {
            // The list reference is stored as given, so later Add and Remove calls also change the
            // caller's list.
            m_actions = _actions;
            m_stateIfEmpty = ActionState.NotStarted;
            m_aborted = false;
        }

        /// <summary>
        /// Detaches this composite from every child it may still be listening to.
        /// </summary>
        ~AbstractCompositeAction()
        {
            foreach (var action in m_actions)
            {
                action.RemoveListener(this);
            }
        }

        #endregion

        #region Public API

        public void Add(IAction _action)
        {
            m_actions.Add(_action);
        }

        public void Add(IList<IAction> _actions)
        {
            foreach (var action in _actions)
            {
                Add(action);
            }
        }

        public void Add(params IAction[] _actions)
        {
            for (int i = 0; i < _actions.Length; i++)
            {
                Add(_actions[i]);
            }
        }

        public void AddIfNotNull(params IAction[] _actions)
        {
            for (int i = 0; i < _actions.Length; i++)
            {
                var action = _actions[i];
                // Both null entries and NullAction instances are skipped.
                if (NullAction.ActionIsNull(action) == false)
                {
                    Add(action);
                }
            }
        }

        public bool Remove(IAction _action)
        {
            return m_actions.Remove(_action);
        }

        /// <summary>
        /// The children are reset, then this composite's own state and abort flags.
        /// </summary>
        public override void Reset()
        {
            foreach (var action in m_actions)
            {
                action.Reset();
            }
            // This field is separate from the abort flag that AbstractAction keeps for WasAborted;
            // base.Reset clears that one.
            m_aborted = false;
            base.Reset();
        }

        protected override void WillFinishCustom()
        {
            SetStateIfEmpty(ActionState.Complete);
        }

        /// <summary>
        /// Because this is true, Abort on an executing composite always goes on to AbortCustom and
        /// Finish.
        /// </summary>
        public override bool CanAbortWhileExecuting { get { return true; } }

        protected override void AbortCustom()
        {
            // The flag is set before the children are aborted, so completions caused by those
            // aborts already see IsAborted as true.
            m_aborted = true;
            foreach (var action in Actions)
            {
                action.Abort();
            }
        }

        protected IList<IAction> Actions { get { return m_actions; } }
        protected bool IsAborted { get { return m_aborted; } }

        protected void SetStateIfEmpty(ActionState _state)
        {
            // Starts as NotStarted and is returned to callers only through StateIfEmpty.
            m_stateIfEmpty = _state;
        }

        protected ActionState StateIfEmpty { get { return m_stateIfEmpty; } }

        #endregion
        #region Protected helpers

        /// <summary>
        /// Called when a managed action finished.
        /// Note that the action might have finished due to being aborted.
        /// Check <see cref="m_aborted"/> if you need to know of this.
        /// </summary>
        /// <param name="_action">The action that finished.</param>
        protected abstract void HandleCompletedAction(IAction _action);

        #endregion

        #region Event handling

        public void notify(Event _event)
        {
            if (_event.type == "ActionComplete")
            {
                HandleCompletedAction((_event as ActionComplete).Action);
            }
            else
            {
                // Events that are not completions are re-dispatched, so listeners on the composite
                // also receive the children's other events.
                DispatchEvent(_event);
            }
        }

        #endregion
    }
}
