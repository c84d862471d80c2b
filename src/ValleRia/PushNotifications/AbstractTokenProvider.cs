using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;

namespace ValleRia.PushNotifications {
	/// <summary>
	/// Abstract implementation for the token provider.
	/// </summary>
	public abstract class AbstractTokenProvider : ITokenProvider {

		private object m_lock;
		private string m_token;
		private bool m_resolved;
		private IEventDispatcher m_eventDispatcher;

		/// <summary>
		/// Constructor.
		/// </summary>
		public AbstractTokenProvider() {
			m_lock = new object();
			// Token starts empty rather than null, so reading it before resolution never gives
			// null.
			m_token = string.Empty;
			m_resolved = false;
			m_eventDispatcher = new EventDispatcher();
		}

		/// <returns>The device token.</returns>
		public virtual string Token {
			get { return m_token; }
		}

		/// <returns>The object lock to use when accessing the token.</returns>
		public object Lock {
			get { return m_lock; }
		}

		/// <returns>Getter for initiate status.</returns>
		public bool Resolved {
			get { return m_resolved; }
		}

		/// <returns>The local event dispatcher, used to notify listeners when the token is ready.</returns>
		public IEventDispatcher EventDispatcher {
			get { return m_eventDispatcher; }
		}

		/// <summary>
		/// Allows derived token providers to call the resolving method when the token is ready, or not acquired for a specified error.
		/// </summary>
		/// <param name="_token">The token received.</param>
		/// <param name="_errorMsg">The error that prevented the token from being ready.</param>
		protected void ResolveWithToken(string _token, string _errorMsg = null) {
			lock(m_lock) {
				// Resolved is set even on failure, so it means "finished trying", not "token
				// obtained".
				m_resolved = true;
				// Any error message wins over a token, and a null token counts as failure; both
				// store "".
				if(_token == null || _errorMsg !=  null) {
					_token = string.Empty;
					Logger.Error("Push notification token not retrieved successfully. Will still dispatch TokenReceived event, to let listeners know we are done. Error:" + _errorMsg);
				}
				m_token = _token;
				// Dispatched while the lock is held, so listeners run inside the lock and should
				// not wait on another thread that needs it.
				m_eventDispatcher.DispatchEvent(new TokenReceived(m_token, _errorMsg));
			}
		}
	}
}
