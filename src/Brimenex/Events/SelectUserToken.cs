/*
 * Event carrying one authentication token, kept as given and exposed through the Token property.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Authentication;

namespace Brimenex.Events
{
	public class SelectUserToken : Event
	{
		public const string EVENT_ID = "SelectUserToken";
		
		private Token m_token;
		
		public SelectUserToken(Token _token) : base(EVENT_ID)
		{
			m_token = _token;
		}
		
		public Token Token { get { return m_token; } }
	}
}
