// Stand-in for the Prime31 Flurry Analytics plugin: records the session and every event in memory and sends nothing.
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		private static readonly List<KeyValuePair<string, Dictionary<string, string>>> loggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public static string ApiKey { get; private set; }
		public static string UserId { get; private set; }

		/// <summary>The events logged so far, in order: name and parameters (null when none were given).</summary>
		public static IList<KeyValuePair<string, Dictionary<string, string>>> LoggedEvents
		{
			get { return loggedEvents; }
		}

		public static void startSession(string apiKey, bool enableLogging)
		{
			ApiKey = apiKey;
		}

		public static void setUserID(string userId)
		{
			UserId = userId;
		}

		public static void logEvent(string eventName)
		{
			loggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, null));
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			loggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		}
	}
}
