/*
 * A single shared object that connects push and local notifications to analytics.
 * `RegisterForNotifications` waits for one push token if a token provider is registered, registers
 * local notifications, and adds this object as a notification listener. When the token arrives,
 * the handler logs in to Luminus, gives the token to the deltaDNA analytics manager, initialises
 * it, and reports the initialisation. Notification events that reach `notify` are forwarded to
 * analytics by type.
 */
using ValleRia;
using ValleRia.Analytics.Content;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Notifications;
using ValleRia.PushNotifications;
using Brimenex.Core;
using Application = ValleRia.Application;

namespace ZENLALIA
{
	public class ZENLALIANotificationsHelper : IEventReceiver
	{
		private static ZENLALIANotificationsHelper instance = new ZENLALIANotificationsHelper ();
		
		public static ZENLALIANotificationsHelper Instance { get { return instance; } }
		
		private ZENLALIANotificationsHelper ()
		{
		}

		public void RegisterForNotifications ()
		{
			TokenProviderDecorator provider = Application.ServicesByType.GetService<TokenProviderDecorator> ();
			
			Logger.Info(this + " RegisterForNotifications(), tokenProvider=" + provider);
			
			// With no token provider, the push-token path is skipped, but local registration and
			// the listener setup below still run.
			if (provider != null) {
				EventReceiver<TokenReceived>.ListenOnce(provider.EventDispatcher, OnPushNotificationsToken);
			}

			Application.ServicesByType.GetService<ValleRia.LocalNotifications.ILocalNotificationService>().RegisterForNotifications(); 
			Application.ServicesByType.GetService<NotificationHelper> ().AddListener(this);
		}

		private void OnPushNotificationsToken (TokenReceived _ev)
		{
			Luminus.Instance.Login();
			ValleRia.Core.SW.Logger.Debug ("OnPushNotificationsToken: " + _ev.Token);
			DeltaDNAAnalyticsMgr ddnaAnalytics = ValleRia.Core.SW.Analytics.GetItem<DeltaDNAAnalyticsMgr> ("deltaDNA");
			// The token is set before `Init`, so initialisation already has it.
			ddnaAnalytics.PushNotificationToken = _ev.Token;
			ddnaAnalytics.Init ();
			ZENLALIAAnalytics.instance.AnalyticsInitialized("deltaDNA");
		}
		
		private void HandleReceivedNotification(NotificationReceivedEvent _event)
		{
			ZENLALIAAnalytics.instance.NotificationReceived(_event);
		}
		
		private void HandleNotificationOpenedApp(NotificationOpenedAppEvent _event)
		{
			ZENLALIAAnalytics.instance.AppOpenedByNotification(_event);
		}
		
		#region IEventReceiver implementation
		public void notify (ValleRia.Events.Event _event)
		{
			// Only the "NotificationReceived" and "NotificationOpenedApp" types are forwarded;
			// every other type is ignored.
			if ( _event.type ==  "NotificationReceived")
			{
				HandleReceivedNotification(_event as NotificationReceivedEvent);
			}
			else if ( _event.type ==  "NotificationOpenedApp")
			{
				HandleNotificationOpenedApp(_event as NotificationOpenedAppEvent);
			}
		}
		#endregion
	}
}
