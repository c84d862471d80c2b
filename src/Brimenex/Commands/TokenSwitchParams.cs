/*
 * Immutable pair of tokens describing a switch from one token to another, exposed as From and To
 * and printed together by ToString.
 */
using Brimenex.Authentication;

namespace Brimenex.Commands
{
	public class TokenSwitchParams : AbstractCommandParams
	{
		readonly protected Token m_from;
		readonly protected Token m_to;
	
		public TokenSwitchParams(Token _from, Token _to)
		{
			m_from = _from;
			m_to = _to;
		}

		public Token From
		{
			get
			{
				return m_from;
			}
		}

		public Token To
		{
			get
			{
				return m_to;
			}
		}

		public override string ToString()
		{
			return string.Format("[TokenSwitchParams: From={0}, To={1}]", From, To);
		}

	}
}
