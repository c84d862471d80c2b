/*
 * The predicate actions call a function once per execution, store its PredicateActionResult in
 * IsFinished and then finish immediately. The generic variants pass one or two arguments, which
 * are captured at construction. PredicateWrapper executes another action and records Finished
 * without waiting for that action. In every case IsFinished is set before Finish, so
 * ActionComplete listeners can already read the result.
 */
using System;

namespace ValleRia.Actions
{
    public abstract class AbstractPredicateAction : AbstractAction, IPredicateAction
    {
        /// <summary>
        /// Holds the enum's default value until the first execution sets it. Reset leaves it
        /// unchanged, so it keeps the last result until the next run.
        /// </summary>
        private PredicateActionResult m_finished;

        protected AbstractPredicateAction()
        {
        }

        /// <summary>
        /// Once finished, this tells whether the predicate returned true or false, or if it failed extraordinarily.
        /// </summary>
        /// <value><c>true</c> if finished; otherwise, <c>false</c>.</value>
        public PredicateActionResult IsFinished
        {
            get { return m_finished; }
            // Only subclasses can set the result, and they do so inside ExecuteNow.
            protected set { m_finished = value; }
        }
    }

    /// <summary>
    /// A predicate action, wraps a function which determines whether something has happened.
    /// </summary>
    public sealed class PredicateAction : AbstractPredicateAction
    {
        #region Fields

        /// <summary>
        /// This function is not checked for null, so invoking a null function throws
        /// NullReferenceException.
        /// </summary>
        private Func<PredicateActionResult> m_func;

        #endregion
        #region Construction

        public PredicateAction(Func<PredicateActionResult> _func)
        {
            m_func = _func;
        }

        #endregion

        #region Protected implementations

        protected override void ExecuteNow()
        {
            // The result is stored first so it is already visible to whatever reacts to the
            // ActionComplete that Finish dispatches.
            IsFinished = m_func();
            Finish();
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            return String.Format("[PredicateAction: Function={1} State={0}]", State, m_func);
        }

        #endregion
    }

    /// <summary>
    /// A predicate action, wraps a function which determines whether something has happened.
    /// </summary>
    public sealed class PredicateAction<T> : AbstractPredicateAction
    {
        #region Fields

        private Func<T, PredicateActionResult> m_func;
        /// <summary>
        /// The argument is captured at construction, and every execution passes that same value.
        /// </summary>
        private T m_param;

        #endregion
        #region Construction

        public PredicateAction(Func<T, PredicateActionResult> _func, T _param)
        {
            m_func = _func;
            m_param = _param;
        }

        #endregion

        #region Protected implementations

        protected override void ExecuteNow()
        {
            IsFinished = m_func(m_param);
            Finish();
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            return String.Format("[PredicateAction: Function={1} State={0}]", State, m_func);
        }

        #endregion
    }

    /// <summary>
    /// A predicate action, wraps a function which determines whether something has happened.
    /// </summary>
    public sealed class PredicateAction<T1, T2> : AbstractPredicateAction
    {
        #region Fields

        private Func<T1, T2, PredicateActionResult> m_func;
        private T1 m_param1;
        /// <summary>
        /// Both arguments are captured at construction and are reused on every execution.
        /// </summary>
        private T2 m_param2;

        #endregion
        #region Construction

        public PredicateAction(Func<T1, T2, PredicateActionResult> _func, T1 _param1, T2 _param2)
        {
            m_func = _func;
            m_param1 = _param1;
            m_param2 = _param2;
        }

        #endregion

        #region Protected implementations

        protected override void ExecuteNow()
        {
            IsFinished = m_func(m_param1, m_param2);
            Finish();
        }
        #endregion

        #region Overrides

        public override string ToString()
        {
            return String.Format("[PredicateAction: Function={1} State={0}]", State, m_func);
        }

        #endregion
    }

    public sealed class PredicateWrapper : AbstractPredicateAction
    {
        private IAction m_action;

        public PredicateWrapper(IAction _action)
        {
            m_action = _action;
        }

        /// <summary>
        /// The delegate is wrapped in a DelegateAction, which runs it and finishes.
        /// </summary>
        public PredicateWrapper(Action _action) : this(new DelegateAction(_action))
        {
        }

        protected override void ExecuteNow()
        {
            // The wrapper does not wait for the wrapped action's ActionComplete. A wrapped action
            // that completes later is therefore still running after the wrapper reports Finished
            // and completes.
            m_action.Execute();
            IsFinished = PredicateActionResult.Finished;
            Finish();
        }

        public override string ToString()
        {
            return String.Format("[PredicateWrapper: Action={1} State={0}]", State, m_action);
        }
    }
}
