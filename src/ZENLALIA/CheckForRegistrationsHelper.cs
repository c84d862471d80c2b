/*
 * Registers for push notifications at chosen points of the app flow, depending on platform.
 * Android registers both at app start and on the main menu. iOS registers only on the main menu,
 * and only once enough games have been played. The results point does nothing.
 */
using System;
using ZENLALIA;
using ZENLALIA.Content;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.PushNotifications;

namespace ZENLALIA
{
	public class CheckForRegistrationsHelper
	{
		public CheckForRegistrationsHelper()
		{
		}

		public void Check(RegistrationPoint _point)
		{
			switch (_point) 
			{
				case RegistrationPoint.AppStart:
					AppStartRegistration ();
					break;
				case RegistrationPoint.MainMenuScene:
					MainMenuSceneRegistration ();
					break;
				case RegistrationPoint.Results:
					ResultsRegistration ();
					break;
				// Unknown registration points fall back to the app-start behaviour.
				default:
					AppStartRegistration ();
					break;
			}
		}

		private void AppStartRegistration()
		{
			if (SW.PlatformIsAndroid) 
			{
				ZENLALIANotificationsHelper.Instance.RegisterForNotifications ();
			}
		}

		private void MainMenuSceneRegistration()
		{
			if (SW.PlatformIsAndroid) 
			{
				ZENLALIANotificationsHelper.Instance.RegisterForNotifications ();
			}
			else if (SW.PlatformIsIOS) 
			{
				// The threshold is read as text from a runtime variable; with the default "12", a
				// player who has played 12 or more games is registered.
				short askForNotificationsMinGames = System.Convert.ToInt16(Brimenex.Core.Luminus.Instance.GetRuntimeEnvironmentVar ("ask_for_notifications_min_games", "12"));
				if (ZENLALIAMetrics.Instance.GetGamesPlayed() >= askForNotificationsMinGames) 
				{
					ServicesByType.GetService<TokenProviderDecorator>().SetProvider(new TokenProviderFactory("YOUR_PUSH_SENDER_ID").TokenProvider);
					ZENLALIANotificationsHelper.Instance.RegisterForNotifications ();
				}
			}
		}

		private void ResultsRegistration()
		{}

		public enum RegistrationPoint 
		{
			AppStart = 0,
			MainMenuScene = 1,
			Results = 2
		}
	}
}
