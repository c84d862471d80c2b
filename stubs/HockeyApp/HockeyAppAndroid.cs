// Stand-in for the HockeyApp crash-reporting SDK: holds the settings the code sets; records and uploads nothing.
using UnityEngine;

public class HockeyAppAndroid : MonoBehaviour
{
	public enum AuthenticatorType
	{
		Anonymous
	}

	public string appID;
	public string packageID;
	public string secret;
	public AuthenticatorType authenticatorType;
	public string serverURL;
	public bool autoUploadCrashes;
	public bool exceptionLogging;
	public bool updateAlert;
}
