/*
 * Each action dispatches one event when executed and then finishes at once. DispatchEvent sends an
 * event fixed at construction. DispatchEventLazy calls its provider on each execution and so
 * builds a new event for every run. Without a dispatcher, the event is dispatched from the action
 * itself, so listeners on the action receive it before its ActionComplete.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Actions
{
    /// <summary>
    /// This action creates and dispatches an event.
    /// </summary>
    public class DispatchEvent : AbstractAction
    {
        private IEventDispatcher m_dispatcher;
        private Event m_event;

        public DispatchEvent(Event _event, IEventDispatcher _dispatcher)
        {
            m_dispatcher = _dispatcher;
            m_event = _event;
        }

        public DispatchEvent(Event _event) : this(_event, null)
        {
        }

        protected override void ExecuteNow()
        {
            if (m_dispatcher != null)
            {
                m_dispatcher.DispatchEvent(m_event);
            }
            else
            {
                // This calls the inherited EventDispatcher method, not the class constructor.
                DispatchEvent(m_event);
            }
            Finish();
        }
    }

    public class DispatchEventLazy : AbstractAction
    {
        private IEventDispatcher m_dispatcher;
        private Func<Event> m_eventProvider;

        public DispatchEventLazy(Func<Event> _eventProvider, IEventDispatcher _dispatcher)
        {
            m_dispatcher = _dispatcher;
            m_eventProvider = _eventProvider;
        }

        public DispatchEventLazy(Func<Event> _eventProvider) : this(_eventProvider, null)
        {
        }

        protected override void ExecuteNow()
        {
            // The provider is invoked at execution time, not at construction.
            var ev = m_eventProvider();
            if (m_dispatcher != null)
            {
                m_dispatcher.DispatchEvent(ev);
            }
            else
            {
                DispatchEvent(ev);
            }

            Finish();
        }
    }
}
