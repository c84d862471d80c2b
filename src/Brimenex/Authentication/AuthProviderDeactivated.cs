/*
 * An event that carries the provider that was deactivated and holds no other data.
 */
using ValleRia.Events;

namespace Brimenex.Authentication
{
	public class AuthProviderDeactivated : Event
	{
		public const string EVENT_ID = "AuthProviderDeactivated";

		private IAuthenticationProvider m_provider;

		public AuthProviderDeactivated (IAuthenticationProvider _provider)
			: base(EVENT_ID)
		{
			m_provider = _provider;
		}

		public IAuthenticationProvider Provider {
			get {
				return m_provider;
			}
		}
	}
}
