/*
 * Pairs a response status with a user state and optional string variables, serializing them under
 * "game_state" and, when present, "runtime_environment" in the base dictionary.
 */
using System.Collections.Generic;

using ValleRia.Serialization;

using Brimenex.State;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseUserState : ServerResponseBasic {
		private UserState m_userState;
		private IDictionary<string, string> m_vars;

		public ServerResponseUserState(
			ServerResponseStatus _status,
			UserState _userState,
			IDictionary<string, string> _vars
		) : base(_status) {
			m_userState = _userState;
			m_vars = _vars;
		}

		public UserState State {
			get {
				return m_userState;
			}
		}

		public IDictionary<string, string> Vars {
			get {
				return m_vars;
			}
		}

		public override SerializationData GetSerializationData() {
			IDictionary<string, object> data = base.GetSerializationData().Data as IDictionary<string, object>;
			// If the base data is not a string-to-object dictionary, the result wraps null and
			// neither the state nor the variables are added.
			if(data == null) {
				return new SerializationData(null);
			}

			data.Add("game_state", m_userState);
			if(m_vars != null) {
				data.Add("runtime_environment",  m_vars);
			}

			return new SerializationData(data);
		}
	}
}
