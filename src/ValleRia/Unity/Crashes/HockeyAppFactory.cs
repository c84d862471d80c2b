/*
 * Builds the crash detector: CreateHockey converts the authentication string through GetAuthType
 * and constructs a HockeyAppMgrAndroid, which sets up the reporting component as soon as it is
 * created, so no further start call is needed.
 */
using ValleRia.Crashes;

namespace ValleRia.Unity.Crashes
{
    public class HockeyAppFactory
    {
        public HockeyAppFactory()
        {
        }

        public ICrashDetector CreateHockey(string _appID, string _packageID, string _secret, string _authenticationType, string _serverURL, bool _autoUpload, bool _exceptionLogging, bool _updateManagerEnabled)
        {
            ICrashDetector _result = null;
            _result = new HockeyAppMgrAndroid(_appID, _packageID, _secret, GetAuthType(_authenticationType), _serverURL, _autoUpload, _exceptionLogging, _updateManagerEnabled);
            return _result;
        }

        private HockeyAppAndroid.AuthenticatorType GetAuthType(string _type)
        {
            return HockeyAppAndroid.AuthenticatorType.Anonymous;
        }
    }
}
