// Stand-in for the DeltaDNA analytics SDK: records every event it is given in memory and sends nothing; engagements get no answer (null).
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
	public class DDNA
	{
		private static readonly DDNA instance = new DDNA();

		private readonly Settings settings = new Settings();
		private readonly List<KeyValuePair<string, Dictionary<string, object>>> recordedEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
		private bool hasStarted;
		private string userID;

		private DDNA()
		{
		}

		public static DDNA Instance
		{
			get { return instance; }
		}

		public Settings Settings
		{
			get { return settings; }
		}

		public string ClientVersion { get; set; }

		public string AndroidRegistrationID { get; set; }

		public bool HasStarted
		{
			get { return hasStarted; }
		}

		public string UserID
		{
			get { return userID; }
		}

		/// <summary>The events recorded so far, in order: name and parameters (null when none were given).</summary>
		public IList<KeyValuePair<string, Dictionary<string, object>>> RecordedEvents
		{
			get { return recordedEvents; }
		}

		public void StartSDK(string envKey, string collectURL, string engageURL, string userID)
		{
			this.userID = userID;
			hasStarted = true;
		}

		public void RecordEvent(string eventName)
		{
			recordedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, null));
		}

		public void RecordEvent(string eventName, Dictionary<string, object> eventParams)
		{
			recordedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, eventParams));
		}

		/// <summary>No engagement service is reached: the callback gets no response.</summary>
		public void RequestEngagement(string decisionPoint, Dictionary<string, object> engageParams, Action<Dictionary<string, object>> callback)
		{
			if(callback != null) { callback(null); }
		}
	}
}
