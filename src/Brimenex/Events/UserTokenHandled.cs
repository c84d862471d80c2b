/*
 * Event carrying a token and the success flag from handling it, exposed under the name
 * ShouldUpdateToken.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Authentication;

namespace Brimenex.Events
{
	public class UserTokenHandled : Event
	{
		public const string EVENT_ID = "UserTokenHandled";

		private bool m_success;
		private Token m_token;
		
		public UserTokenHandled(bool _success, Token _token)  : base(EVENT_ID)
		{
			m_success = _success;
			m_token = _token;
		}
		
		/// <summary>
		/// True exactly when the constructor was given true.
		/// </summary>
		public bool ShouldUpdateToken { get { return m_success; } }
		public Token Token { get { return m_token; } }

		public override string ToString()
		{
			return string.Format("[UserTokenHandled: ShouldUpdateToken={0}, Token={1}]", ShouldUpdateToken, Token);
		}
	}
}
