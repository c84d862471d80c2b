/*
 * Event that hands receivers the current UserState together with a BasicState diff.
 */
using Brimenex.State;
using ValleRia.Events;

namespace Brimenex.Events {
    public class UserStateChange : Event {
        public const string EVENT_ID = "UserStateChange";

        UserState m_userState;
        public UserState UserState {get {return m_userState;}}

        BasicState m_diffState;
        public BasicState DiffState {get {return m_diffState;}}

        public UserStateChange(UserState _userState, BasicState _diffState = null) : base(EVENT_ID) {
            m_userState = _userState;
            // A missing diff becomes an empty BasicState, so DiffState is never null for
            // receivers.
            if (_diffState == null) {
                _diffState = new BasicState();
            }
            m_diffState = _diffState;
        }
    }
}
