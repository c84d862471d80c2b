namespace ValleRia.PushNotifications {
	
	/// <summary>
	/// This token provider simply returns empty tokens. It is needed for iOS, since it does not use push notifications.
	/// </summary>
	public class EmptyTokenProvider : AbstractTokenProvider {

		/// <summary>
		/// Constructor.
		/// </summary>
		public EmptyTokenProvider() {
			ResolveWithToken(string.Empty);
		}

		/// <returns>Empty string.</returns>
		public override string Token {
			// Always empty, even after ResolveWithToken has stored a value.
			get { return string.Empty; }
		}
	}
}
