// Stand-in for the Prime31 Etcetera Android plugin: the events it raises (notifications received, permission answers).
using System;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		/// <summary>
		/// Nothing here ever raises notificationReceivedEvent, whereas the plugin raises it when a
		/// notification arrives.
		/// </summary>
		public static event Action<string> notificationReceivedEvent;
		public static event Action<PermissionsResult> onRequestPermissionsResultEvent;

		internal static void RaisePermissionsResult(PermissionsResult _result)
		{
			var handler = onRequestPermissionsResultEvent;
			if(handler != null) { handler(_result); }
		}

		public class PermissionsResult
		{
			public int requestCode;
			public string[] permissions;
			public bool[] grantResults;

			public PermissionsResult(int requestCode, string[] permissions, bool[] grantResults)
			{
				this.requestCode = requestCode;
				this.permissions = permissions;
				this.grantResults = grantResults;
			}
		}
	}
}
