using System;

namespace ValleRia.Actions
{
    /// <summary>
    /// This action wraps a delegate in an IAction so that it may be used in compositions of actions.
    /// </summary>
    public sealed class DelegateAction : AbstractAction, IDelegateAction
    {
        private Action m_callback;

        public DelegateAction(Action _callback)
        {
            m_callback = _callback;
        }

        protected override void ExecuteNow()
        {
            // A null callback is allowed; the action then only finishes.
            if (m_callback != null)
            {
                m_callback.Invoke();
            }
            // Finish runs only after the callback returns; if the callback throws, no completion
            // event is sent.
            Finish();
        }

        public override string ToString()
        {
            // Placeholder {1} is the callback and {0} the state, so the arguments are in reverse
            // order.
            return String.Format("[DelegateAction: Callback={1} State={0}]", State, m_callback);
        }
    }

    /// <summary>
    /// This action wraps a delegate and passed parameter(s) in an IAction so that it may be used in compositions of actions.
    /// </summary>
    public sealed class DelegateAction<T> : AbstractAction
    {
        /// <summary>
        /// The parameter is stored when the action is built and handed to the callback each time
        /// the action runs.
        /// </summary>
        private Action<T> m_callback;
        private T m_param;

        public DelegateAction(Action<T> _callback, T _param)
        {
            m_callback = _callback;
            m_param = _param;
        }

        protected override void ExecuteNow()
        {
            if (m_callback != null)
            {
                m_callback.Invoke(m_param);
            }
            Finish();
        }

        public override string ToString()
        {
            return String.Format("[DelegateAction: Callback={1} State={0}]", State, m_callback);
        }
    }

    /// <summary>
    /// This action wraps a delegate and passed parameter(s) in an IAction so that it may be used in compositions of actions.
    /// </summary>
    public sealed class DelegateAction<T1, T2> : AbstractAction
    {
        /// <summary>
        /// Both parameters are fixed at construction and passed unchanged on every execution.
        /// </summary>
        private Action<T1, T2> m_callback;
        private T1 m_param1;
        private T2 m_param2;

        public DelegateAction(Action<T1, T2> _callback, T1 _param1, T2 _param2)
        {
            m_callback = _callback;
            m_param1 = _param1;
            m_param2 = _param2;
        }

        protected override void ExecuteNow()
        {
            if (m_callback != null)
            {
                m_callback.Invoke(m_param1, m_param2);
            }
            Finish();
        }

        public override string ToString()
        {
            return String.Format("[DelegateAction: Callback={1} State={0}]", State, m_callback);
        }
    }

    /// <summary>
    /// This action wraps a delegate and passed parameter(s) in an IAction so that it may be used in compositions of actions.
    /// </summary>
    public sealed class DelegateAction<T1, T2, T3> : AbstractAction
    {
        /// <summary>
        /// All three parameters are fixed at construction and passed unchanged on every execution.
        /// </summary>
        private Action<T1, T2, T3> m_callback;
        private T1 m_param1;
        private T2 m_param2;
        private T3 m_param3;

        public DelegateAction(Action<T1, T2, T3> _callback, T1 _param1, T2 _param2, T3 _param3)
        {
            m_callback = _callback;
            m_param1 = _param1;
            m_param2 = _param2;
            m_param3 = _param3;
        }

        protected override void ExecuteNow()
        {
            if (m_callback != null)
            {
                m_callback.Invoke(m_param1, m_param2, m_param3);
            }
            Finish();
        }

        public override string ToString()
        {
            return String.Format("[DelegateAction: Callback={1} State={0}]", State, m_callback);
        }
    }
}
