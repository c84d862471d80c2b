/*
 * Pairs a response status with a sequence of tokens, kept as given and exposed through Tokens
 * without being enumerated or copied.
 */
using System.Collections.Generic;

using Brimenex.Authentication;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseTokenList : ServerResponseBasic {
		private IEnumerable<Token> m_tokens;

		public ServerResponseTokenList(
			ServerResponseStatus _status,
			IEnumerable<Token> _tokens
		) : base(_status) {
			m_tokens = _tokens;
		}
		
		public IEnumerable<Token> Tokens {
			get {
				return m_tokens;
			}
		}
	}
}
