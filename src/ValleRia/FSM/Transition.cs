/*
 * A fixed record of one outgoing transition: the predicate tested against an incoming event, the
 * target state, and an optional action; the machine skips a null action.
 */
using ValleRia.Events;
using System;

using ValleRia.Actions;

namespace ValleRia.FSM
{
    public class Transition<StateType>
    {
        private Func<Event, bool> m_predicate;
        private StateType m_state;
        private IAction m_action;

        public Transition(Func<Event, bool> _predicate, StateType _state, IAction _action)
        {
            m_predicate = _predicate;
            m_state = _state;
            m_action = _action;
        }

        public Func<Event, bool> Predicate { get { return m_predicate; } }
        public StateType State { get { return m_state; } }
        public IAction Action { get { return m_action; } }
    }
}
