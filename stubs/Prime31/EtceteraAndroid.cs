// Stand-in for the Prime31 Etcetera Android plugin: numbers the local notifications scheduled (no device shows them) and grants the permissions asked for.

namespace Prime31
{
	public static class EtceteraAndroid
	{
		private static int lastId;

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			lastId++;
			return lastId;
		}

		public static void cancelNotification(int notificationId)
		{
		}

		public static void cancelAllNotifications()
		{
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
