using ValleRia.Events;

namespace ValleRia.PushNotifications {
	
	/// <summary>
	/// This class allows for changing a token provider at runtime, but still listening to token received
	/// events, without having the listeners remove themselves from and respond to events of an old token provider,
	/// or having to attach to the "current" token provider multiple times (if multiple switches occur)
	/// </summary>
	public class TokenProviderDecorator : EventDispatcher, ITokenProvider, IEventReceiver {

		private ITokenProvider m_innerTokenProvider;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_innerTokenProvider">The initial token provider.</param>
		public TokenProviderDecorator(ITokenProvider _innerTokenProvider) {
			m_innerTokenProvider = _innerTokenProvider;
			// Subscribes to the inner provider's dispatcher and relays its events through this
			// object.
			m_innerTokenProvider.EventDispatcher.AddListener(this);
		}

		/// <summary>
		/// Replace an underlying token provider with the given one.
		/// </summary>
		/// <param name="_tokenProvider">The new token provider to listen to.</param>
		public void SetProvider(ITokenProvider _tokenProvider) {
			// stop listening to the current token provider
			m_innerTokenProvider.EventDispatcher.RemoveListener(this);
			// swap token provider reference
			m_innerTokenProvider = _tokenProvider;
			// start listening to the new token provider
			m_innerTokenProvider.EventDispatcher.AddListener(this);
		}

		/// <returns>The lock of the current token provider.</returns>
		public object Lock {
			// The lock follows the current inner provider, so it changes after SetProvider.
			get { return m_innerTokenProvider.Lock; }
		}

		/// <returns>This decorator, which re-dispatches the token events.</returns>
		public IEventDispatcher EventDispatcher {
			// Listeners attach here, so they keep working after SetProvider without resubscribing.
			get { return this; }
		}

		/// <returns>The token provider resolved state. Read more at <see cref="ITokenProvider.Resolved"/></returns>
		public bool Resolved {
			get { return m_innerTokenProvider.Resolved; }
		}

		/// <returns>The token provider token. Read more at <see cref="ITokenProvider.Token"/></returns>
		public string Token {
			get { return m_innerTokenProvider.Token; }
		}

		/// <summary>
		/// This method will propagate events of type "TokenReceived", not matter what token provider the token is coming from.
		/// This way, listeners that are attached to this, will still be correctly notified, if the token provider is ever changed.
		/// </summary>
		/// <param name="_event">The received event.</param>
		public void notify(Event _event) {
			// Only TokenReceived is relayed; other inner events are dropped.
			if(_event.type == TokenReceived.EVENT_ID) {
				DispatchEvent(_event);
			}
		}
	}
}
