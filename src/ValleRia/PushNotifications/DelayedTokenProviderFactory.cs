using ValleRia.Core;

namespace ValleRia.PushNotifications {

	/// <summary>
	/// This token provider factory implementation aggregates any token provider factory, to return the empty token provider on iOS (which does not need push notifications).
	/// </summary>
	public class DelayedTokenProviderFactory : ITokenProviderFactory {

		private ITokenProviderFactory m_innerTokenProviderFactory;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DelayedTokenProviderFactory(ITokenProviderFactory _innerTokenProviderFactory) {
			m_innerTokenProviderFactory = _innerTokenProviderFactory;
		}

		/// <returns>A token provider. Empty if this is running on iOS, the one from the provided factory otherwise.</returns>
		public ITokenProvider TokenProvider {
			// iOS, Windows Phone and Windows get the empty provider, and every provider is wrapped
			// so it can be swapped later.
			get { return SW.PlatformIsIOS || SW.PlatformIsWindowsPhone || SW.PlatformIsWindows ? new TokenProviderDecorator(new EmptyTokenProvider()) : new TokenProviderDecorator(m_innerTokenProviderFactory.TokenProvider); }
		}
	}
}
