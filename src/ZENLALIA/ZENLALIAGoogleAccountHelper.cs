/*
 * Wraps the Google Play game services client to sign the user in, build a small JSON user record
 * and log into the game backend with it. Login first signs in to the game network if needed.
 * RequestEmail then stores a local user, tries to download the profile picture, runs the success
 * callback and dispatches AccountLoginSuccess. That callback persists the JSON and logs into the
 * backend through DoLogin. GetLastUserInfo rebuilds a LocalUser from the persisted JSON, and
 * SignOut clears it. Listeners of this singleton receive account, login-failure and profile
 * picture events.
 */
using System;
using ValleRia.Core;
using Brimenex.Core;
using Brimenex.Authentication;
using ValleRia.StlAbstraction;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Application;
using ValleRia.Unity.Games.Gamification;
using ValleRia.Social;
using ValleRia.IO;
using ValleRia.Events;

namespace ZENLALIA
{
    public class ZENLALIAGoogleAccountHelper : EventDispatcher
    {
        public const string AUTH_GOOGLE_SIGNIN = "google";

        private const string kLastGoogleUserInfo = "last_google_user_info";

        /// <summary>
        /// Created lazily on the first access to Instance.
        /// </summary>
        static ZENLALIAGoogleAccountHelper _instance;

        public static ZENLALIAGoogleAccountHelper Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new ZENLALIAGoogleAccountHelper();
                }
                return _instance;
            }
        }

        public string AvailableGoogleServiceID
        {
            get {
                return "GooglePlayServices";
            }
        }

        /// <summary>
        /// Looked up once in the constructor by service ID and used by every later call.
        /// </summary>
        GooglePlayClient m_manager;

        private ZENLALIAGoogleAccountHelper()
        {
            m_manager = SW.GameServices.GetManagerByID(AvailableGoogleServiceID) as GooglePlayClient;
        }

        /// <summary>
        /// Both inner callbacks build the same AuthMethodInfo from the client's user ID and the
        /// JSON record. Only the success callback also updates metadata and persists the record
        /// before DoLogin. _onSuccess runs only after the backend login succeeds. _onFailure is
        /// called only when the game network sign-in fails, and then receives "LoginFailed".
        /// </summary>
        public void Login(Action _onSuccess, Action<string> _onFailure)
        {
            bool isAuthenticated = m_manager.IsAuthenticated();
            Logger.Debug("[##GoogleSignIn##] Login, isAuthenticated=" + isAuthenticated);
            Action onEmailRequestSucceeded = () => {
                string userInfo = GetGoogleUserInfo();
                AuthMethodInfo info = new AuthMethodInfo(AUTH_GOOGLE_SIGNIN, m_manager.UserID, userInfo);
                Logger.Debug("[##GoogleSignIn##] onEmailRequestSucceeded, userInfo=" + userInfo);
                HandleUserDataSuccess(info, userInfo);
                DoLogin(_onSuccess, info);
            };
            Action<string> onEmailRequestFailed = (error) => {
                string userInfo = GetGoogleUserInfo();
                AuthMethodInfo info = new AuthMethodInfo(AUTH_GOOGLE_SIGNIN, m_manager.UserID, userInfo);
                Logger.Debug("[##GoogleSignIn##] onEmailRequestFailed, userInfo=" + userInfo);
                DoLogin(_onSuccess, info);
            };
            // An already authenticated client skips the game network sign-in.
            if (isAuthenticated) {
                RequestEmail(onEmailRequestSucceeded, onEmailRequestFailed);
            } else {
                Logger.Debug("[##GoogleSignIn##] Will now call ZENLALIASocialUtils.LoginToGameNetwork()");
                ZENLALIASocialUtils.LoginToGameNetwork("GooglePlayServices",
                    () =>{
                        RequestEmail(onEmailRequestSucceeded, onEmailRequestFailed);
                    },
                    () => {
                        _onFailure("LoginFailed");
                        DispatchEvent(new AccountLoginFailure(PrimarySocialConnection.Google, "Signing in failed."));
                    }
                );
            }
        }

        /// <summary>
        /// Removing the stored record makes GetLastUserInfo return null until the next successful
        /// login.
        /// </summary>
        public void SignOut()
        {
            Logger.Debug("[##GoogleSignIn##] Will now call SignOut()");
            m_manager.SignOut();
            SW.Storage.Remove(kLastGoogleUserInfo);
            DispatchEvent(new AccountLogout(PrimarySocialConnection.Google));
        }

        public bool IsAuthenticated
        {
            get {
                return m_manager.IsAuthenticated();
            }
        }

        /// <summary>
        /// Returns null when no record is stored or when parsing the record throws.
        /// </summary>
        public LocalUser GetLastUserInfo()
        {
            string serializedMethodInfo = SW.Storage.Get<string>(kLastGoogleUserInfo, null);
            Logger.Info("GetLastUserInfo serialized=" + serializedMethodInfo);
            if (serializedMethodInfo == null) {
                return null;
            }
            ILocalUserParser parser = ServicesByType.GetService<LocalUserParserMgr>().GetItem(AUTH_GOOGLE_SIGNIN);
            Logger.Info("   -- will parse the serialized string");
            try {
                LocalUser user = parser.CreateUser(serializedMethodInfo);
                return user;
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Replaces the repository's google LocalUser with one parsed from fresh client data and
        /// tries the picture download before invoking _onSuccess. AccountLoginSuccess is dispatched
        /// after that callback has run.
        /// </summary>
        private void RequestEmail(Action _onSuccess, Action<string> _onFailure)
        {
            string email = m_manager.GetUserEmail();

            // We create, save and/or replace LocalUser instance with data from the request response
            ServicesByType.GetService<LocalUserRepo>().Add(AUTH_GOOGLE_SIGNIN,
                ServicesByType.GetService<LocalUserParserMgr>().GetItem(AUTH_GOOGLE_SIGNIN).
                CreateUser(GetGoogleUserInfo()));

            DownloadProfilePic();

            _onSuccess();
            DispatchEvent(new AccountLoginSuccess(PrimarySocialConnection.Google));
        }

        /// <summary>
        /// The directory is created first. A null URL logs an error and returns without dispatching
        /// any event. Otherwise the picture is downloaded to the Large path, copied to the Normal
        /// path if the file exists, and ProfilePicReady is dispatched for both sizes. Exceptions
        /// are logged and swallowed, so login continues either way.
        /// </summary>
        private void DownloadProfilePic()
        {
            Logger.Debug("[##GoogleSignIn##] Will now call DownloadProfilePic()");
            Directory.CreateDirectory(ProfilePicDir);

            string url = GetPictureURL();
            if (url == null) {
                Logger.Error("[##GoogleSignIn##] The URL of the Google profile picture is null, we cannot download.");
                return;
            }
            try {
                string filename = ZENLALIASocialUtils.GetProfilePicPath(ProfilePicDir, PicSize.Large);
                Logger.Debug("[##GoogleSignIn##] Will now download the Google profile picture from " + url + " to " + filename);
                FileDownload.Download(new Uri(url), filename, (IWebRequest req) => {
                    req.Timeout = 10000;
                });

                if (File.Exists(filename)) {
                    File.Copy(filename, ZENLALIASocialUtils.GetProfilePicPath(ProfilePicDir, PicSize.Normal));
                }
                DispatchEvent(new ProfilePicReady(PicSize.Large));
                DispatchEvent(new ProfilePicReady(PicSize.Normal));
            } catch (Exception ex) {
                Logger.Error("[##GoogleSignIn##] Error while downloading Google profile picture: " + ex);
                return;
            }
        }

        /// <summary>
        /// On backend success, analytics and the account reward check run before the caller's
        /// callback. On failure only Fail runs, so the caller gets no callback.
        /// </summary>
        private void DoLogin(Action _onSuccess, AuthMethodInfo _info)
        {
            Logger.Debug("[##GoogleSignIn##] Will now call ZENLALIAGoogleAccountHelper.DoLogin()");
            ZENLALIASocialUtils.LoginWithAuthMethod(_info,
                () => {
                    HandleLoginSuccess();
                    _onSuccess();
                },
                Fail
            );
        }
        private void HandleLoginSuccess()
        {
            Logger.Debug("[##GoogleSignIn##] Will now call ZENLALIAGoogleAccountHelper.HandleLoginSuccess()");
            ZENLALIAAnalytics.instance.GoogleConnectSuccess();
            ZENLALIALumHelper.Instance.CheckCollectAccountReward();
        }

        /// <summary>
        /// Updates the auth metadata, replaces the local user and persists the JSON under
        /// kLastGoogleUserInfo for GetLastUserInfo.
        /// </summary>
        private void HandleUserDataSuccess(AuthMethodInfo _info, string _serializedData)
        {
            Logger.Debug("[##GoogleSignIn##] Will now call ZENLALIAGoogleAccountHelper.HandleUserDataSuccess(), _serializedData=" + _serializedData);
            ServicesByType.GetService<IAuthMetaUpdater>().UpdateMeta(_info, _serializedData);
            ILocalUserParser parser = ServicesByType.GetService<LocalUserParserMgr>().GetItem(AUTH_GOOGLE_SIGNIN);
            ServicesByType.GetService<LocalUserRepo>().Add(AUTH_GOOGLE_SIGNIN,
                parser.CreateUser(_serializedData));
            SW.Storage.Set(kLastGoogleUserInfo, _serializedData);
        }

        private void Fail(FailureReason _failReason)
        {
            ZENLALIAAnalytics.instance.GoogleConnectFailure(_failReason.ToString());
        }

        /// <summary>
        /// Builds the JSON record by hand. Only the display name is escaped, for backslashes and
        /// quotes; a null email becomes empty, and the ID is inserted as is. Example: display name
        /// Ann "A" becomes "name": "Ann \"A\"".
        /// </summary>
        private string GetGoogleUserInfo()
        {
            string email = m_manager.GetUserEmail();
            if (email == null) {
                email = string.Empty;
            }
            string result = "{" + String.Format("\"id\": \"{0}\", \"name\": \"{1}\", \"email\": \"{2}\"",
                                             m_manager.UserID,
                                             EscapeJsonString(m_manager.GetDisplayName()),
                                             email) + "}";
            return result;
        }

        public string ProfilePicDir
        {
            get { return ZENLALIASocialUtils.GetProfilePicDir(m_manager.UserID); }
        }

        /// <summary>
        /// Returns whether an automatic login was started; both callbacks are empty, so the outcome
        /// shows only through events and analytics.
        /// </summary>
        public bool CheckAutoLogin()
        {
            if (ShouldAutoLogin) {
                ZENLALIAAnalytics.instance.ConnectToGoogle("auto");
                Login(
                    () => {
                    },
                    (string error) => {
                    }
                    );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always false on Android. Elsewhere, true only when the client is not authenticated and
        /// Luminus reports the google auth method as active.
        /// </summary>
        private bool ShouldAutoLogin
        {
            get {
                Logger.Info("ZENLALIAGoogleAccountHelper.ShouldAutoLogin() --> IsAuthenticated=" + IsAuthenticated);
                if (SW.PlatformIsAndroid) {
                    return false;
                }
                return !IsAuthenticated && Luminus.Instance.IsAuthMethodActive(AUTH_GOOGLE_SIGNIN);
            }
        }

        private string GetPictureURL()
        {
            return m_manager.GetUserImageURL();
        }

        /// <summary>
        /// A null input stays null, and String.Format then renders it as an empty string.
        /// </summary>
        private static string EscapeJsonString(string _value)
        {
            if (_value == null) {
                return null;
            }
            return _value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
