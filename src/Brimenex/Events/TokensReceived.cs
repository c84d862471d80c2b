/*
 * Event carrying a sequence of tokens.
 */
using System.Collections.Generic;
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Authentication;

namespace Brimenex.Events
{
	public class TokensReceived : Event
	{
		public const string EVENT_ID = "TokensReceived";

		private IEnumerable<Token> m_tokens;
		
		public TokensReceived(IEnumerable<Token> _tokens) : base(EVENT_ID)
		{
			m_tokens = _tokens;
		}
		
		public IEnumerable<Token> Tokens { get { return m_tokens; } }

		public override string ToString()
		{
			// Walks the sequence and joins each token's UniqueId with commas. For example, ids a
			// and b give "Tokens=a, b". Tokens must not be null here.
			List<string> ids = new List<string>();
			foreach (var token in Tokens)
			{
				ids.Add( token.UniqueId );
			}

			return string.Format("[TokensReceived: Tokens={0}]", string.Join(", ", ids.ToArray()));
		}
	}
}
