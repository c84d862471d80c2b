// Stand-in for the Unity Ads SDK: initializing works, but no zone is ever ready; a show request answers Failed.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		private static string gameId;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool debugMode { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			gameId = appId;
		}

		public static bool IsReady(string zoneId)
		{
			return false;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			if(options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Failed);
			}
		}
	}
}
