/*
 * Wraps the Google Play Games platform singleton as a game service. Initialize does not contact
 * the platform: it marks the client initialised and at once dispatches a successful
 * GameServiceInitResult, and later calls return without dispatching again. Authentication runs
 * asynchronously, and its callback dispatches a GameServiceAuthResult. The user queries and the
 * dashboard read straight from the platform.
 */
using GooglePlayGames;


using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Games.Gamification;
using ValleRia.Logging;


namespace ValleRia.Unity.Games.Gamification
{
	/// <summary>
	/// Implementation of the Google Play Services.
	/// </summary>
	public class GooglePlayClient : EventDispatcher, IGameService
	{
		//=================================
		// Private
		//=================================

		private bool m_initialized;

		public override string ToString()
		{
			return string.Format("[GooglePlayClient Initialized={0}]", m_initialized);
		}

		//=================================
		// Public
		//=================================

		public GooglePlayClient()
		{
		}
			
		//=================================
		// IGameService
		//=================================

		public void Initialize(GameServiceConfig _config)
		{
			if (IsReady())
			{
				return;
			}

			// IsReady only reports this flag, so readiness says nothing about whether a player is
			// signed in.
			m_initialized = true;
			DispatchEvent(new GameServiceInitResult(true, _config));
		}

		public void AuthenticatePlayer()
		{
			// The parameterless form always asks for interactive, not silent, authentication.
			AuthenticatePlayer (false);
		}

		public void AuthenticatePlayer(bool _silently)
		{
			Logger.Debug("GooglePlayClient.AuthenticatePlayer silently=" + _silently);

			// The result arrives in this callback, not as a return value; listeners should wait
			// for GameServiceAuthResult.
			PlayGamesPlatform.Instance.Authenticate((bool _success) => 
				{
					Logger.Debug ("     ---> authenticate result=" + _success);

					if (_success)
					{
						AuthenticationSuccess();
					}
					else
					{
						AuthenticationFail();
					}
				},
				_silently);
		}

		public void SignOut()
		{
			PlayGamesPlatform.Instance.SignOut();
		}

		public void ShowDashboard()
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}

		/// <summary>
		/// We can't really shut down gpgs, so we won't do anything.
		/// </summary>
		public void ShutDown()
		{
		}

		public string GetManagerID()
		{
			return "GooglePlayServices";
		}

		public bool IsReady()
		{
			bool b = true;
			return m_initialized == b;
		}

		public bool IsAuthenticated()
		{
			// Asks the platform directly, so the result does not depend on whether Initialize was
			// called.
			return PlayGamesPlatform.Instance.IsAuthenticated();
		}

		//=================================
		// GPGS specific methods.
		//=================================
			
		public string UserID
		{
			get
			{
				// Read from the platform on each access; nothing is cached here.
				return PlayGamesPlatform.Instance.GetUserId();
			}
		}

		public string GetUserEmail()
		{
			return PlayGamesPlatform.Instance.GetUserEmail();
		}

		public string GetDisplayName()
		{
			return PlayGamesPlatform.Instance.GetUserDisplayName();
		}

		public string GetUserImageURL()
		{
			return PlayGamesPlatform.Instance.GetUserImageUrl();
		}

		//=================================
		// GameService event handling
		//=================================

		private void AuthenticationFail()
		{
			DispatchEvent(new GameServiceAuthResult(false));
		}

		private void AuthenticationSuccess()
		{
			DispatchEvent(new GameServiceAuthResult(true));
		}
	}
}
