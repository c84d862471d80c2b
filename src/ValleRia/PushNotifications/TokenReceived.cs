using ValleRia.Events;

namespace ValleRia.PushNotifications {
	
	/// <summary>
	/// Event dispatched when the token is first received from an underlying platform-specific push notification provider.
	/// </summary>
	public class TokenReceived : Event {

		/// <summary>
		/// ID of the event.
		/// </summary>
		public const string EVENT_ID = "TokenReceived";

		private string m_token;
		private string m_errorMsg;

		/// <summary>
		/// Constructor from token.
		/// </summary>
		/// <param name="_token">The received token.</param>
		/// <param name="_errorMsg">The received error, null if none.</param>
		public TokenReceived(string _token, string _errorMsg = null) : base(EVENT_ID) {
			// On failure the token is "" and the error message is set; on success the error is
			// null.
			m_token = _token;
			m_errorMsg = _errorMsg;
		}
		
		/// <returns>The received token, can be an graceful error.</returns>
		public string Token {
			get { return m_token; }
		}

		/// <returns>>The received error, if any.</returns>
		public string ErrorMsg {
			get { return m_errorMsg; }
		}
	}
}
