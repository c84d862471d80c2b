using System.Collections.Generic;
using ValleRia.Events;
using Brimenex.Authentication;

namespace Brimenex.Events
{
	/// <summary>
	/// Dispatched when a login returned more than one user profile; the game answers with
	/// <see cref="SelectUserToken"/>.
	/// </summary>
	public class AvailableUserTokens : Event
	{
		public const string EVENT_ID = "AvailableUserTokens";

		private IEnumerable<Token> m_tokens;

		public AvailableUserTokens(IEnumerable<Token> _tokens) : base(EVENT_ID)
		{
			m_tokens = _tokens;
		}

		public IEnumerable<Token> Tokens { get { return m_tokens; } }
	}
}
