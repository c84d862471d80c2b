using ValleRia.Events;

namespace ValleRia.Actions
{
    /// <summary>
    /// This abstract action simply executes a decorated action.
    /// Consumers may decorate the resulting action subsequently changing behaviour.
    /// </summary>
    public abstract class AbstractActionDecorator : AbstractAction
    {
        /// <summary>
        /// Owns no state of its own; the decorator reports the decorated action's State.
        /// </summary>
        private IAction m_decoratedAction;

        public AbstractActionDecorator(IAction _action)
        {
            m_decoratedAction = _action;
        }

        protected override void ExecuteNow()
        {
            ExecuteDecoratedAction();
        }

        protected void ExecuteDecoratedAction()
        {
            // The one-time listener is added before Execute, so an action that finishes
            // synchronously is still noticed.
            DispatchHelper<ActionComplete>.ListenOnce(m_decoratedAction, (ev) => OnDecoratedActionFinished());
            m_decoratedAction.Execute();
        }

        protected virtual void OnDecoratedActionFinished()
        {
            Finish();
        }

        protected override void AbortCustom()
        {
            m_decoratedAction.Abort();
        }

        /// <summary>
        /// The decorated action is reset, then base.Reset clears the decorator's own state,
        /// including its abort flag.
        /// </summary>
        public override void Reset()
        {
            m_decoratedAction.Reset();
            base.Reset();
        }

        protected IAction DecoratedAction { get { return m_decoratedAction; } }
        public override bool CanAbortWhileExecuting { get { return m_decoratedAction.CanAbortWhileExecuting; } }

        /// <summary>
        /// Reflects the wrapped action, so a decorator that finishes without running it still
        /// reports NotStarted.
        /// </summary>
        public override ActionState State { get { return m_decoratedAction.State; } }
    }
}
