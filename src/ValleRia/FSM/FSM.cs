/*
 * A finite state machine whose states can be values of any type. It takes events and follows the
 * first matching transition out of the current state. Transitions are stored per source state in
 * the order they were added, usually through the fluent helper returned by In. After a transition
 * fires and its action runs, the machine runs again with a null event, so any transition that
 * accepts null fires at once.
 */
using ValleRia.Events;
using System.Collections.Generic;
using ValleRia.Actions;

using System;

namespace ValleRia.FSM
{
    public class FSM<StateType> : IEventReceiver
    {
        private IDictionary<StateType, IList<Transition<StateType>>> m_states;
        private StateType m_currentState;

        public FSM()
        {
            m_states = new Dictionary<StateType, IList<Transition<StateType>>>();
        }

        public StateType CurrentState
        {
            get { return m_currentState; }
            set { m_currentState = value; }
        }

        public StateCreationHelper<StateType> In(StateType _from)
        {
            return new StateCreationHelper<StateType>(this, _from);
        }

        public void Add(StateType _from, Transition<StateType> _transition)
        {
            if (!m_states.ContainsKey(_from))
            {
                m_states[_from] = new List<Transition<StateType>>();
            }

            m_states[_from].Add(_transition);
        }

        public void notify(Event _ev)
        {
            Run(_ev);
        }

        public void Run(Event _ev)
        {
            IList<Transition<StateType>> list = null;
            // A state with no registered transitions ignores every event.
            if (!m_states.TryGetValue(CurrentState, out list))
            {
                return;
            }

            foreach (Transition<StateType> transition in list)
            {
                if (transition.Predicate(_ev))
                {
                    // The state changes before the action runs, so an action that reads
                    // CurrentState sees the target state.
                    CurrentState = transition.State;

                    if (transition.Action != null)
                    {
                        transition.Action.Execute();
                    }

                    // Re-evaluates from the new state with a null event, so only predicates that
                    // accept null, such as Always, fire at this point.
                    Run(null);
                    break;
                }
            }
        }

        public override string ToString()
        {
            return string.Format("[FSM<{0}>: CurrentState={1}]", typeof(StateType), CurrentState);
        }
    }

    /// <summary>
    /// Shorthand for machines whose states are strings.
    /// </summary>
    public class FSM : FSM<string>
    {
        public FSM() { }
    }
}
