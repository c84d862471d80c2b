/*
 * Carries a response status, a transaction ID, a user state and a separate basic state, all fixed
 * at construction, plus a rule ID that only the setter fills in.
 */
using Brimenex.State;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseTransaction : ServerResponseBasic {
		private string m_transactionID;
		private UserState m_userState;
		private BasicState m_diffState;
		private string m_ruleID;

		public ServerResponseTransaction(
			ServerResponseStatus _status,
			string _transactionID,
			UserState _userState,
			BasicState _diffState
		) : base(_status) {
			m_transactionID = _transactionID;
			m_userState = _userState;
			m_diffState = _diffState;
			// The rule ID starts unset, so callers that need it must assign ruleID after
			// construction.
			m_ruleID = null;
		}

		public string transactionID {
			get {
				return m_transactionID;
			}
		}

		public UserState userState {
			get {
				return m_userState;
			}
		}

		public BasicState diffState {
			get {
				return m_diffState;
			}
		}

		public string ruleID {
			get {
				return m_ruleID;
			}
			set {
				m_ruleID = value;
			}
		}
	}
}
