/*
 * Keeps the chosen auth method and current token, and builds a lazy event that reports the token.
 * Callers set CurrentToken before the event is produced.
 */
using ValleRia.Logging;
using Brimenex.Events;
using ValleRia.Events;
using ValleRia.Actions;

namespace Brimenex.Authentication
{
	public class AuthFlowHelper
	{
		private AuthMethodInfo m_currentAuthMethod = null;
		private Token m_currentToken = null;

		public AuthFlowHelper ()
		{
		}

		public AuthMethodInfo CurrentAuthMethod {
			get {
				return m_currentAuthMethod;
			}
			set {
				m_currentAuthMethod = value;
			}
		}

		public Token CurrentToken {
			get {
				return m_currentToken;
			}
			set {
				m_currentToken = value;
			}
		}

		public DispatchEventLazy GetDispatchTokenEventLazy (IEventDispatcher _dispatcher, bool _useToken)
		{
			// The lambda reads CurrentToken each time it runs, not when this method is called, so
			// a token set later is still included.
			return new DispatchEventLazy(() => new UserTokenHandled(_useToken, CurrentToken), _dispatcher);
		}
	}
}
