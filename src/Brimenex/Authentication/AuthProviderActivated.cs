/*
 * An event that carries the provider that was activated. It also carries a flag for whether the
 * user ID changed at the same moment.
 */
using ValleRia.Events;

namespace Brimenex.Authentication
{
	/// <summary>
	/// Event dispatched when authentication method is updated.
	/// </summary>
	public class AuthProviderActivated : Event
	{
		public const string EVENT_ID = "AuthProviderActivated";

		private IAuthenticationProvider m_provider;
		private bool m_userIdJustChanged;

		/// <summary>
		/// The one-argument form sets UserIDJustChanged to false.
		/// </summary>
		public AuthProviderActivated (IAuthenticationProvider _provider)
			: this(_provider, false)
		{ }

		public AuthProviderActivated (IAuthenticationProvider _provider, bool _userIdJustChanged)
			: base(EVENT_ID)
		{
			m_provider = _provider;
			m_userIdJustChanged = _userIdJustChanged;
		}

		public IAuthenticationProvider Provider {
			get {
				return m_provider;
			}
		}

		public bool UserIDJustChanged {
			get {
				return m_userIdJustChanged;
			}
		}

		/// <summary>
		/// The text shows only the provider, not UserIDJustChanged.
		/// </summary>
		public override string ToString ()
		{
			return string.Format ("[AuthProviderActivated: Provider={0}]", this.Provider);
		}
	}
}
