/*
 * Pairs a response status with a single user token string, exposed read-only through Token.
 */
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseToken : ServerResponseBasic {
		private string m_userToken;

		public ServerResponseToken(
			ServerResponseStatus _status,
			string _token
		) : base(_status) {
			m_userToken = _token;
		}
		
		public string Token {
			get {
				return m_userToken;
			}
		}
	}
}
