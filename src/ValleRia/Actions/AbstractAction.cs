using System;
using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.Actions
{

    /// <summary>
    /// Abstract base class which should be extended by other actions.
    /// Children should implement <see cref="ExecuteNow"/> and call <see cref="Finish"/> when they're done.
    /// </summary>
    public abstract class AbstractAction : EventDispatcher, IAction
    {
        /// <summary>
        /// Lifecycle is NotStarted, then Executing, then Complete; only Reset returns it to
        /// NotStarted.
        /// </summary>
        private ActionState m_state;
        private ExecutionSpeed m_executionSpeed;
        /// <summary>
        /// Set only by Abort; once true, every later Execute finishes at once without running the
        /// action.
        /// </summary>
        private bool m_aborted;

        #region Construction

        public AbstractAction()
        {
            // Speed is set here and not in Init, so Reset keeps a fast-forward setting.
            m_executionSpeed = ExecutionSpeed.Normal;
            Init();
        }

        private void Init()
        {
            m_state = ActionState.NotStarted;
            m_aborted = false;
        }

        #endregion

        #region Public API

        /// <summary>
        /// Handle the actual execution of the action.
        /// Use <see cref="Finish"/> to indicate that the action finished.
        /// </summary>
        protected abstract void ExecuteNow();

        /// <summary>
        /// Informs the action that it is complete.
        /// </summary>
        protected void Finish()
        {
            // The hook runs before the state turns Complete, so overrides still see the previous
            // state.
            WillFinishCustom();
            m_state = ActionState.Complete;
            // Listeners are told whether this was a normal finish or an abort; composites chain on
            // this event.
            DispatchEvent(new ActionComplete(this, CompletionResult));
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        public void Execute()
        {
            // Calling Execute while already Executing does nothing, so a second call cannot start
            // the work twice. A Complete action that was not aborted runs again without a Reset.
            if (State != ActionState.Executing && !WasAborted)
            {
                m_state = ActionState.Executing;
                ExecuteNow();
            }
            else if (WasAborted)
            {
                // An aborted action still announces completion when executed, so sequences waiting
                // on it are not left hanging.
                Finish();
            }
        }

        /// <summary>
        /// If the action is running, it's stopped.
        /// </summary>
        public virtual void Abort()
        {
            // A second Abort is ignored, so completion is never dispatched twice for the same
            // abort.
            if (m_aborted)
            {
                return;
            }
            switch (State)
            {
                // Aborting before start marks the action but does not run it; the later Execute
                // sees the mark and finishes.
                case ActionState.NotStarted:
                    m_aborted = true;
                    break;
                case ActionState.Executing:
                    // A Complete action is never marked aborted, and an Executing one only when
                    // the subclass allows it.
                    m_aborted = CanAbortWhileExecuting;
                    break;
            }
            if (m_aborted)
            {
                AbortCustom();
                // AbortCustom stops child work before Finish dispatches, so listeners see a
                // stopped action.
                Finish();
            }
        }

        /// <summary>
        /// Reset the action so that it might be executed again.
        /// </summary>
        public virtual void Reset()
        {
            Init();
        }

        /// <summary>
        /// Sets the execution speed for the core action.
        /// Actions may also have children which may have their execution speed changed by this call if this is recursive.
        /// </summary>
        /// <param name="_speed">_speed.</param>
        /// <param name="_recursive">If set to <c>true</c> _recursive.</param>
        public virtual void SetExecutionSpeed(ExecutionSpeed _speed, bool _recursive = true)
        {
            // The speed is stored before the hooks run, so hooks that read ExecutionSpeed see the
            // new value.
            m_executionSpeed = _speed;
            if (m_executionSpeed == ExecutionSpeed.Normal)
            {
                ApplyNormalSpeed(_recursive);
            }
            else
            {
                ApplyFastForwardSpeed(_recursive);
            }
        }

        /// <summary>
        /// Fast forward shortand.
        /// </summary>
        /// <param name="_recursive">If set to <c>true</c> _recursive.</param>
        public void FastForward(bool _recursive = true)
        {
            SetExecutionSpeed(ExecutionSpeed.FastForward, _recursive);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The execution state.
        /// </summary>
        /// <value>The state.</value>
        public virtual ActionState State
        {
            get { return m_state; }
        }

        /// <summary>
        /// Whether the action is currently set to execute in normal or fastforward mode.
        /// </summary>
        /// <value>The execution speed.</value>
        public ExecutionSpeed ExecutionSpeed
        {
            get { return m_executionSpeed; }
        }

        /// <summary>
        /// Aborted takes precedence: an abort reports Aborted even if the work had already
        /// finished.
        /// </summary>
        protected ActionCompletionResult CompletionResult
        {
            get
            {
                return WasAborted
                    ? ActionCompletionResult.Aborted
                    : ActionCompletionResult.Completed;
            }
        }

        #endregion

        #region Custtom hooks

        protected virtual void AbortCustom()
        {
        }

        protected virtual void ApplyNormalSpeed(bool _recursive)
        {
        }

        protected virtual void ApplyFastForwardSpeed(bool _recursive)
        {
        }

        protected virtual void WillFinishCustom()
        {
        }

        #endregion

        /// <summary>
        /// By default an action that is running cannot be aborted; Abort then changes nothing.
        /// </summary>
        public virtual bool CanAbortWhileExecuting { get { return false; } }

        public bool WasAborted { get { return m_aborted; } }

        #region Overridden functions

        public override string ToString()
        {
            return String.Format("[" + GetType() + ": State={0}]", State);
        }

        #endregion
    }
}
