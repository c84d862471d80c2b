// Stand-in for the DeltaDNA analytics SDK: takes the events it is given and sends nothing; engagements get no answer (null).
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
	public class DDNA
	{
		private static readonly DDNA instance = new DDNA();

		private readonly Settings settings = new Settings();
		private bool hasStarted;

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

		public void StartSDK(string envKey, string collectURL, string engageURL, string userID)
		{
			hasStarted = true;
		}

		public void RecordEvent(string eventName)
		{
		}

		public void RecordEvent(string eventName, Dictionary<string, object> eventParams)
		{
		}

		/// <summary>No engagement service is reached: the callback gets no response.</summary>
		public void RequestEngagement(string decisionPoint, Dictionary<string, object> engageParams, Action<Dictionary<string, object>> callback)
		{
			if(callback != null) { callback(null); }
		}
	}
}
