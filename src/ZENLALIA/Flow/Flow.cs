/*
 * Gives the game one global entry point for running flow actions and dispatching events, and
 * forwards every call unchanged to a FlowManager. The single Flow object is built on the first
 * read of Instance. Its private constructor creates the FlowManager, so all actions and listeners
 * go through that one manager.
 */
namespace ZENLALIA.Flow
{
    using ValleRia.Actions;
    using ValleRia.Events;

    public class Flow : IFlowManager, IEventDispatcher
    {
        private static Flow m_instance;
        private FlowManager m_flowManager;

        #region Singleton
        private Flow() 
        {
            m_flowManager = new FlowManager();
        }

        public static Flow Instance
        {
            get
            {   
                // The object is created on the first read only; every later read returns that same
                // object and its manager.
                if (m_instance == null)
                {
                    m_instance = new Flow();
                }

                return m_instance;
            }
        }
        #endregion


        public void RunAction(IAction _action) 
        {
            m_flowManager.RunAction(_action);
        }

        public void ClearAction()
        {
            m_flowManager.ClearAction();
        }

        public void AddListener(IEventReceiver _listener, int _priority) 
        {
            m_flowManager.AddListener(_listener, _priority);
        }

        public void AddListener(IEventReceiver _listener)
        {
            m_flowManager.AddListener(_listener);
        }

        public void RemoveListener(IEventReceiver _listener)
        {
            m_flowManager.RemoveListener(_listener);
        }

        public bool HasListener(IEventReceiver _listener)
        {
            return m_flowManager.HasListener(_listener);
        }

        public void DispatchEvent(Event _event) 
        {
            m_flowManager.DispatchEvent(_event);
        }
    }
}
