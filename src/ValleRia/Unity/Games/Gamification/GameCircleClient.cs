/*
 * Game service client whose operations do nothing. IsReady always returns false, so
 * IsAuthenticated is false too, and Initialize passes its check without doing any setup. The
 * private ready and not-ready handlers apply the configured popup location, then dispatch a
 * GameServiceInitResult carrying success or failure and m_config.
 */
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Games.Gamification;

namespace ValleRia.Unity.Games.Gamification
{
	public class GameCircleClient : EventDispatcher, IGameService
	{
		private GameCircleConfig m_config;

		public GameCircleClient()
		{
		}
			
		// ================================
		// IGameService
		// ================================

		public void Initialize(GameServiceConfig _config)
		{
			if (IsReady())
			{
				return;
			}
		}

		public void AuthenticatePlayer()
		{
		}

		public void SignOut()
		{
		}

		public void ShowDashboard()
		{
		}

		public void ShutDown()
		{
		}

		public string GetManagerID()
		{
			return "AmazonGameCircle";
		}

		public bool IsReady()
		{
			return false;
		}

		public bool IsAuthenticated()
		{
			return IsReady();
		}

		public void SetPopUpEnabled(bool _enabled)
		{
		}

		public void SetPopUpLocation(PopupLocation _location)
		{
		}

		// ================================
		// Methods
		// ================================

		private void ServiceNotReadyHandler(string error)
		{
			// The popup location is applied before the result is dispatched, so listeners see it
			// already in place.
			SetPopUpLocation( m_config.PopupPanelLocation );
			DispatchEvent( new GameServiceInitResult ( false, m_config ) );
		}

		private void ServiceReadyHandler()
		{
			SetPopUpLocation( m_config.PopupPanelLocation );
			DispatchEvent( new GameServiceInitResult ( true, m_config ) );
		}
	}
}
