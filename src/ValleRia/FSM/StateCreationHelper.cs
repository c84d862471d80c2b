/*
 * Fluent builder that collects a predicate and actions for transitions out of one source state,
 * then registers them on the owning machine. On and Always replace the pending predicate, while
 * And and Or combine it with a new one. Call appends actions to a sequential composite. GoTo
 * commits a Transition built from the pending predicate and actions, then clears both. Because
 * every method returns the same helper, several transitions from one state can be chained, each
 * starting with no predicate.
 */
using ValleRia.Events;
using System;

using ValleRia.FSM;
using ValleRia.Actions;

namespace ValleRia.FSM
{
    public class StateCreationHelper<StateType>
    {
        private FSM<StateType> m_fsm;
        private StateType m_from;
        private Func<Event, bool> m_predicate;
        private SequencialCompositeAction m_action;

        public StateCreationHelper(FSM<StateType> _fsm, StateType _from)
        {
            m_fsm = _fsm;
            m_from = _from;
        }

        public StateCreationHelper<StateType> Always()
        {
            m_predicate = _ev => true;
            return this;
        }

        public StateCreationHelper<StateType> On(Func<Event, bool> _predicate)
        {
            m_predicate = _predicate;
            return this;
        }

        public StateCreationHelper<StateType> On<E>(Func<E, bool> _predicate) where E : Event
        {
            // The cast gives null when the event is not an E, so the supplied predicate must
            // handle null; the machine's own re-run after a transition also passes null.
            return On(_ev => _predicate(_ev as E));
        }

        public StateCreationHelper<StateType> On<E>() where E : Event
        {
            return On(_ev => _ev != null && _ev is E);
        }

        public StateCreationHelper<StateType> On(string _eventId)
        {
            return On(_ev => _ev != null && _ev.type == _eventId);
        }

        public StateCreationHelper<StateType> And(Func<Event, bool> _predicate)
        {
            // With no pending predicate, And behaves like On.
            if (m_predicate == null)
            {
                return On(_predicate);
            }

            // Copying the old predicate into a local means the new lambda calls that earlier
            // delegate, not the field it is about to replace.
            Func<Event, bool> oldPredicate = m_predicate;
            m_predicate = _ev => oldPredicate(_ev) && _predicate(_ev);
            return this;
        }

        public StateCreationHelper<StateType> And<E>(Func<E, bool> _predicate) where E : Event
        {
            return And(_ev => _predicate(_ev as E));
        }

        public StateCreationHelper<StateType> And<E>() where E : Event
        {
            return And(_ev => _ev != null && _ev is E);
        }

        public StateCreationHelper<StateType> And(string _eventId)
        {
            return And(_ev => _ev != null && _ev.type == _eventId);
        }

        public StateCreationHelper<StateType> Or(Func<Event, bool> _predicate)
        {
            // With no pending predicate, Or behaves like On.
            if (m_predicate == null)
            {
                return On(_predicate);
            }

            Func<Event, bool> oldPredicate = m_predicate;
            m_predicate = _ev => oldPredicate(_ev) || _predicate(_ev);
            return this;
        }

        public StateCreationHelper<StateType> Or<E>(Func<E, bool> _predicate) where E : Event
        {
            return Or(_ev => _predicate(_ev as E));
        }

        public StateCreationHelper<StateType> Or<E>() where E : Event
        {
            return Or(_ev => _ev != null && _ev is E);
        }

        public StateCreationHelper<StateType> Or(string _eventId)
        {
            return Or(_ev => _ev != null && _ev.type == _eventId);
        }

        public StateCreationHelper<StateType> Call(Action _action)
        {
            return Call(new DelegateAction(_action));
        }

        public StateCreationHelper<StateType> Call(IAction _action)
        {
            // The first Call creates the composite and later calls append to it, so actions are
            // stored in the order Call was invoked.
            if (m_action == null)
            {
                m_action = new SequencialCompositeAction(_action);
            }
            else
            {
                m_action.Add(_action);
            }

            return this;
        }

        public StateCreationHelper<StateType> GoTo(StateType _to)
        {
            // A GoTo with no prior On or Always becomes an unconditional transition, which also
            // fires on the null re-run.
            if (m_predicate == null)
            {
                m_predicate = _ev => true;
            }

            m_fsm.Add(m_from, new Transition<StateType>(m_predicate, _to, m_action));

            // Reset so the next chained transition starts with no predicate and no action.
            m_predicate = null;
            m_action = null;
            return this;
        }
    }
}
