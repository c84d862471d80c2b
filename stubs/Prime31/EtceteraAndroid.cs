// Stand-in for the Prime31 Etcetera Android plugin: keeps the scheduled local notifications in memory (no device shows them) and grants the permissions asked for.
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		private static readonly Dictionary<int, AndroidNotificationConfiguration> scheduled = new Dictionary<int, AndroidNotificationConfiguration>();
		private static int lastId;

		/// <summary>The notifications scheduled and not cancelled, by the id scheduleNotification returned.</summary>
		public static IDictionary<int, AndroidNotificationConfiguration> ScheduledNotifications
		{
			get { return scheduled; }
		}

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			lastId++;
			scheduled[lastId] = config;
			return lastId;
		}

		public static void cancelNotification(int notificationId)
		{
			scheduled.Remove(notificationId);
		}

		public static void cancelAllNotifications()
		{
			scheduled.Clear();
		}

		/// <summary>No notification is ever delivered here, so there is nothing to report.</summary>
		public static void checkForNotifications()
		{
		}

		public static bool checkSelfPermission(string permission)
		{
			return true;
		}

		public static bool shouldShowRequestPermissionRationale(string permission)
		{
			return false;
		}

		public static void requestPermissions(string[] permissions, int requestCode)
		{
			var granted = new bool[permissions.Length];
			for(int i = 0; i < granted.Length; i++)
			{
				granted[i] = checkSelfPermission(permissions[i]);
			}
			EtceteraAndroidManager.RaisePermissionsResult(new EtceteraAndroidManager.PermissionsResult(requestCode, permissions, granted));
		}
	}
}
