/*
 * Event that carries the new cloud user token under the ID "CloudUserTokenUpdated". The token is
 * exposed unchanged through NewToken and appears in full in ToString.
 */
using ValleRia.Events;

namespace ValleRia.CloudStorage.Events
{
    public class UserTokenUpdated : Event
    {
        public const string EVENT_ID = "CloudUserTokenUpdated";

        //field members

        string m_newToken;

        //constructor
        public UserTokenUpdated(string _newToken) : base(EVENT_ID)
        {
            m_newToken = _newToken;
        }

        public string NewToken
        {
            get { return m_newToken; }
        }

        public override string ToString()
        {
            return string.Format("[UserTokenUpdated: NewToken={0}]", NewToken);
        }

    } // class UserTokenUpdated
} // namespace ValleRia.CloudStorage.Events
