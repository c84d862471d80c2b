/*
 * Creates and configures a crash-reporting component inside its constructor, so building an
 * instance is enough to start it.
 */
using ValleRia.Crashes;
using ValleRia.Events;
using UnityEngine;

namespace ValleRia.Unity.Crashes
{
    public class HockeyAppMgrAndroid : EventDispatcher, ICrashDetector
    {
        private const string COMP_NAME = "HockeyAppUnityAndroid";

        public HockeyAppMgrAndroid(string _appID, string _package, string _secret, HockeyAppAndroid.AuthenticatorType _authenticationType, string _serverURL, bool _autoUpload, bool _exceptionLogging, bool _updateManagerEnabled)
        {
            // Kept across scene loads and inactive while fields are filled, so the component's
            // Awake and OnEnable run only on reactivation, after the settings below are in place.
            GameObject _hockeyAppGO = new GameObject();
            GameObject.DontDestroyOnLoad(_hockeyAppGO);
            _hockeyAppGO.SetActive(false);

            // The same fixed name is used for every instance, so constructing this twice leaves
            // two persistent objects with that name.
            _hockeyAppGO.name = COMP_NAME;
            HockeyAppAndroid _hockeyApp = _hockeyAppGO.AddComponent<HockeyAppAndroid>();

            _hockeyApp.appID = _appID;  // HockeyApp Android app id
            _hockeyApp.packageID = _package;    // BundleID of the app
            _hockeyApp.secret = _secret;        // HockeyApp Android app secret
            _hockeyApp.authenticatorType = _authenticationType;
            _hockeyApp.serverURL = _serverURL; // Provide custom server string if needed.
            _hockeyApp.autoUploadCrashes = _autoUpload; // Automatically upload crash logs to controlpanel.
            _hockeyApp.exceptionLogging = _exceptionLogging;
            _hockeyApp.updateAlert = _updateManagerEnabled;

            // Reactivating triggers the component's start-up with the values assigned above.
            _hockeyAppGO.SetActive(true);
        }
    }
}
