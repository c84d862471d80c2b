// Stand-in for the Chartboost ads SDK: holds the app IDs and secrets that the code sets.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBSettings : ScriptableObject
	{
		private static string iOSAppId = string.Empty;

		private string iOSAppSecret = string.Empty;
		private string androidAppId = string.Empty;
		private string androidAppSecret = string.Empty;
		private string amazonAppId = string.Empty;
		private string amazonAppSecret = string.Empty;
		private int androidPlatformIndex;

		public static string getIOSAppId()
		{
			return iOSAppId;
		}

		public void SetIOSAppId(string id) { iOSAppId = id; }
		/// <summary>
		/// This stub stores the secrets and the Android and Amazon values but gives no getter for
		/// them, unlike the real settings class.
		/// </summary>
		public void SetIOSAppSecret(string secret) { iOSAppSecret = secret; }
		public void SetAndroidAppId(string id) { androidAppId = id; }
		public void SetAndroidAppSecret(string secret) { androidAppSecret = secret; }
		public void SetAmazonAppId(string id) { amazonAppId = id; }
		public void SetAmazonAppSecret(string secret) { amazonAppSecret = secret; }
		public void SetAndroidPlatformIndex(int index) { androidPlatformIndex = index; }
	}
}
