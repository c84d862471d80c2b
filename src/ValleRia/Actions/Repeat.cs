using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.Actions
{
    /// <summary>
    /// An action used to deal with repeating another action time after time.
    /// </summary>
    public class Repeat : AbstractAction, IEventReceiver
    {
        private IAction m_internalAction;
        private int m_times;
        private int m_count;

        /// <summary>
        /// -1 means repeat forever; the count never stops it, only an abort does.
        /// </summary>
        public Repeat(IAction _action) : this(_action, -1)
        {
        }

        public Repeat(IAction _action, int _times)
        {
            m_internalAction = _action;
            m_times = _times;
            m_count = 0;
        }

        protected override void ExecuteNow()
        {
            // Every completion of the inner action runs it again, until this Repeat finishes.
            m_internalAction.AddListener(this);
            ExecuteNext();
        }

        private void ExecuteNext()
        {
            if(m_times > 0 && m_count >= m_times)
            {
                return;
            }

            // Counting happens before Execute starts; with a times value of 3, Finish runs
            // right after the third run is started, not when it completes.
            bool isLast = m_times > 0 && (++m_count) >= m_times;

            // The inner action is reset before each run so it can execute again.
            m_internalAction.Reset();
            m_internalAction.Execute();

            if(isLast)
            {
                Finish();
            }
        }

        protected override void AbortCustom()
        {
            StopListening();
        }

        public override void Reset()
        {
            // Clears the run count so a reset Repeat performs all of its runs again.
            m_count = 0;
            base.Reset();
        }

        public override bool CanAbortWhileExecuting{ get{ return true; } }

        protected override void WillFinishCustom()
        {
            // The listener is removed when this finishes, so later completions of the inner action
            // do not start new runs.
            StopListening();
        }

        private void StopListening()
        {
            m_internalAction.RemoveListener(this);
        }

        public void notify(Event _event)
        {
            if(_event.type == "ActionComplete")
            {
                ExecuteNext();
            }
        }
    }
}
