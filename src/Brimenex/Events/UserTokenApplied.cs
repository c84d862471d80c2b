/*
 * Event recording a newly applied token alongside the id string of the previous token.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Authentication;

namespace Brimenex.Events
{
	public class UserTokenApplied : Event
	{
		public const string EVENT_ID = "UserTokenApplied";

		private Token m_newToken;
		private string m_previousToken;
		
		public UserTokenApplied(Token _newToken, string _prevToken) : base(EVENT_ID)
		{
			m_newToken = _newToken;
			m_previousToken = _prevToken;
		}
		
		public Token Token { get { return m_newToken; } }
		public string PreviousToken { get { return m_previousToken; } }
		/// <summary>
		/// New when the token's UniqueId differs from the previous id. A switch also needs a
		/// non-empty previous id, so a null previous id with any new id counts as new but not as a
		/// switch.
		/// </summary>
		public bool IsNew { get { return Token.UniqueId != PreviousToken; } }
		public bool UserSwitched { get { return IsNew && !string.IsNullOrEmpty(PreviousToken); } }

		public override string ToString()
		{
			return string.Format("[UserTokenApplied: Token={0} PreviousToken={1} IsNew={2}]", Token, PreviousToken, IsNew);
		}
	}
}
