using ValleRia.Events;

namespace ValleRia.Actions
{
    /// <summary>
    /// This action holds two actions, one for success, one for failure.
    /// When it's executed, consumers are expected to execute a single action (<see cref="HandleSuccess"/> and <see cref="HandleFailure"/>).
    /// In both cases derived classes are expected to execute the associated action and then call <see cref="Finish"/>.
    /// </summary>
    public abstract class AbstractDualResultAction : AbstractAction
    {
        /// <summary>
        /// Either action may be null; Handle* then finish at once, Reset and Abort skip a null action,
        /// but the speed hooks call into both actions without checking for null.
        /// </summary>
        private IAction m_successAction;
        private IAction m_failureAction;

        public AbstractDualResultAction(IAction _successAction, IAction _failureAction)
        {
            m_successAction = _successAction;
            m_failureAction = _failureAction;
        }

        protected void HandleSuccess()
        {
            if (m_successAction == null)
            {
                Finish();
                return;
            }

            // The listener is added before Execute, so a branch that finishes synchronously still
            // finishes this action.
            DispatchHelper<ActionComplete>.ListenOnce(m_successAction, (ev) => Finish());
            m_successAction.Execute();
        }

        protected void HandleFailure()
        {
            if (m_failureAction == null)
            {
                Finish();
                return;
            }

            DispatchHelper<ActionComplete>.ListenOnce(m_failureAction, (ev) => Finish());
            m_failureAction.Execute();
        }

        #region Abstract action implementations

        public override void Reset()
        {
            m_successAction?.Reset();
            m_failureAction?.Reset();
            // The branches are reset first, then this action's state and abort flag.
            base.Reset();
        }

        public override bool CanAbortWhileExecuting { get { return true; } }
        protected override void AbortCustom()
        {
            m_successAction?.Abort();
            m_failureAction?.Abort();
        }

        protected override void ApplyNormalSpeed(bool _recursive)
        {
            m_successAction.SetExecutionSpeed(ExecutionSpeed.Normal, _recursive);
            m_failureAction.SetExecutionSpeed(ExecutionSpeed.Normal, _recursive);
        }

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            m_successAction.FastForward(_recursive);
            m_failureAction.FastForward(_recursive);
        }

        #endregion
    }
}
