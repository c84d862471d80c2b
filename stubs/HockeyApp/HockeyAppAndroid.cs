// Stand-in for the HockeyApp crash-reporting SDK: holds the settings the code sets and, with exception logging on, records the exceptions the app logs in memory; uploads nothing.
using System.Collections.Generic;
using UnityEngine;

public class HockeyAppAndroid : MonoBehaviour
{
	public enum AuthenticatorType
	{
		Anonymous
	}

	private static readonly List<string> recordedExceptions = new List<string>();

	public string appID;
	public string packageID;
	public string secret;
	public AuthenticatorType authenticatorType;
	public string serverURL;
	public bool autoUploadCrashes;
	public bool exceptionLogging;
	public bool updateAlert;

	/// <summary>The exceptions recorded so far (message and stack trace), oldest first.</summary>
	public static IList<string> RecordedExceptions
	{
		get { return recordedExceptions; }
	}

	private void OnEnable()
	{
		if(exceptionLogging)
		{
			Application.logMessageReceived += OnLogMessage;
		}
	}

	private void OnDisable()
	{
		Application.logMessageReceived -= OnLogMessage;
	}

	private void OnLogMessage(string _condition, string _stackTrace, LogType _type)
	{
		if(_type == LogType.Exception)
		{
			recordedExceptions.Add(_condition + "\n" + _stackTrace);
		}
	}
}
