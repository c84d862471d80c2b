// Stand-in for the Prime31 Flurry Analytics plugin: takes the session and its events and sends nothing.
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableLogging)
		{
		}

		public static void setUserID(string userId)
		{
		}

		public static void logEvent(string eventName)
		{
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
		}
	}
}
