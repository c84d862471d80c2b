using System;
using ValleRia.Events;

namespace ValleRia.Actions
{
    /// <summary>
    /// This class will execute the first action, and if it throws an exception of the given generic type, it'll execute the second action.
    /// Otherwise it'll rethrow the exception.
    /// </summary>
    public class ExceptionBasedDualAction<T> : AbstractAction where T : Exception
    {
        private IAction m_firstAction;
        private IAction m_secondAction;

        public ExceptionBasedDualAction(IAction _first, IAction _second)
        {
            m_firstAction = _first;
            m_secondAction = _second;
        }

        protected override void ExecuteNow()
        {
            ExecuteFirst();
        }

        private void ExecuteFirst()
        {
            bool success = true;
            // The closure reads success at the time the event arrives. If the first action throws,
            // its completion event must not finish this action.
            DispatchHelper<ActionComplete>.ListenOnce(m_firstAction, (ev) => { if (success) { Finish(); } });
            try
            {
                m_firstAction.Execute();
            }
            catch (Exception e)
            {
                // Only exceptions thrown synchronously from Execute are caught; a failure after
                // Execute returns takes no fallback.
                if (e is T)
                {
                    // Cleared before the second action runs, so a later completion of the first
                    // action is ignored.
                    success = false;
                    ExecuteSecond();
                }
                else
                {
                    // throw e resets the stack trace to this method.
                    throw e;
                }
            }
        }

        private void ExecuteSecond()
        {
            DispatchHelper<ActionComplete>.ListenOnce(m_secondAction, (ev) => Finish());
            m_secondAction.Execute();
        }

        public override void Reset()
        {
            m_firstAction.Reset();
            m_secondAction.Reset();
            base.Reset();
        }

        /// <summary>
        /// Aborting aborts both branches, including one that has not run.
        /// </summary>
        public override bool CanAbortWhileExecuting { get { return true; } }
        protected override void AbortCustom()
        {
            m_firstAction.Abort();
            m_secondAction.Abort();
        }

        protected override void ApplyNormalSpeed(bool _recursive)
        {
            m_firstAction.SetExecutionSpeed(ExecutionSpeed.Normal, _recursive);
            m_secondAction.SetExecutionSpeed(ExecutionSpeed.Normal, _recursive);
        }

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            m_firstAction.FastForward(_recursive);
            m_secondAction.FastForward(_recursive);
        }
    }

    /// <summary>
    /// This class will execute the first action, and if it throws an exception, the second action will be executed too.
    /// </summary>
    public class BaseExceptionBasedDualAction : ExceptionBasedDualAction<Exception>
    {
        public BaseExceptionBasedDualAction(IAction _first, IAction _second) : base(_first, _second)
        {
        }
    }
}
