/*
 * Runs Facebook sign-in through one shared instance, created on first access, and reports each
 * result as an event. Login stores the caller's callbacks and runs LoginNow inside a
 * connection-based action. LoginNow asks the Facebook helper for a basic login, then passes the
 * returned info to LoginWithAuthMethod, which ends in HandleFacebookSuccess or Fail. Both outcomes
 * update the connected flag, invoke the stored callback, hide the loading gears and dispatch a
 * login event. Initialize should run before CheckAutoLogin, because auto-login reads the connected
 * flag that Initialize seeds.
 */
using System;
using ValleRia.Events;
using ZENLALIA;
using ZENLALIA.Flow;
using Brimenex.Authentication;
using Brimenex.Core;
using ValleRia.Utils;
using ValleRia.Actions;
using ValleRia.Social;
using ValleRia.Logging;

public class ACBFBLumHelper : EventDispatcher
{
    private const string kConnectionNotAvailable = "connection_not_accessible";
    private const string kFbLogoutSuccess = "fbLogoutSuccess";
    private const string kFbLoginSuccess = "fbLoginSuccess";
    private const string kFbLoginFailure = "fbLoginFailure";
    private const string kFbLoginCancelled = "fbLoginCancelled";
    private const string kFbNotAvailable = "fbNotAvailable";

    private static ACBFBLumHelper _instance;

    private bool m_isFBConnected;
    /// <summary>
    /// Limits the login-success alert to one showing until Logout clears it, so repeated successful
    /// logins don't alert again.
    /// </summary>
    private bool m_successNotificationShown;

    private ACBFBLumHelper()
    {
        m_successNotificationShown = false;
    }

    public static ACBFBLumHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ACBFBLumHelper();
            }
            return _instance;
        }
    }

    public bool IsFbConnected
    {
        get { return m_isFBConnected; }
    }

    /// <summary>
    /// Seeds the connected flag from the Facebook helper's current login state; until this runs the
    /// flag is false.
    /// </summary>
    public void Initialize()
    {
        m_isFBConnected = FBHelper.UserIsLoggedIn;
    }

    void ShowGenericAlert(string _text)
    {
        ActionFactory.CreateShowGenericAlert(_text).Execute();
    }

    /// <summary>
    /// Each call replaces both stored callbacks, so callbacks from an earlier pending call are
    /// dropped; CheckAutoLogin passes none, which clears them.
    /// </summary>
    public void Login(Action _onSuccess = null, Action _onFailure = null)
    {
        ZENLALIAConnection.Instance.ConnectingToFacebook();

        m_onLoginSuccess = _onSuccess;
        m_onLoginFailure = _onFailure;

        ActionFactory.CreateConnectionBasedAction
            (new DelegateAction(() =>
                {
                    LoginNow();
                }), null, null).Execute();
    }

    private Action m_onLoginSuccess;
    private Action m_onLoginFailure;

    private void LoginNow()
    {
        // A failure at the Facebook step goes to HandleFacebookFailure, which may show an alert
        // first; a failure in the later auth step goes straight to Fail with no alert.
        ZENLALIAFacebookHelper.Instance.LoginBasic(_info =>
        {
            ZENLALIASocialUtils.LoginWithAuthMethod(_info, HandleFacebookSuccess, Fail);
        }, HandleFacebookFailure);
    }

    /// <summary>
    /// Ends both the Facebook session and the 'facebook' auth method, then resets both flags so the
    /// next successful login shows its alert again; the callback runs before AccountLogout is
    /// dispatched.
    /// </summary>
    public void Logout(Action _onLogout)
    {
        ZENLALIAFacebookHelper.Instance.Logout();
        Luminus.Instance.Logout("facebook");
        m_isFBConnected = false;
        m_successNotificationShown = false;

        ShowGenericAlert(TextManager.Translate(kFbLogoutSuccess));

        if(_onLogout != null)
        {
            _onLogout();
        }

        DispatchEvent(new AccountLogout(PrimarySocialConnection.Facebook));
    }

    public bool CheckAutoLogin()
    {
        if(ShouldAutoLogin)
        {
            ZENLALIAAnalytics.instance.ConnectToFacebook("auto");
            Login();
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when not yet connected and the 'facebook' auth method is still active, so a
    /// remembered login is resumed but an existing connection isn't repeated.
    /// </summary>
    bool ShouldAutoLogin
    {
        get { return !IsFbConnected && Luminus.Instance.IsAuthMethodActive("facebook"); }
    }

    private void HandleFacebookSuccess()
    {
        if(!m_successNotificationShown)
        {
            m_successNotificationShown = true;
            ShowGenericAlert(TextManager.Translate(kFbLoginSuccess));
        }

        Succeed();
        Logger.Debug("HandleFacebookSuccess", null);
        ZENLALIALumHelper.Instance.CheckCollectAccountReward();
    }

    private void HandleFacebookFailure(IFBResultInfo _info)
    {
        // A cancelled login shows no alert, NoError is reported as Facebook being unavailable, and
        // every reason still reaches Fail.
        switch (_info.FailureReason)
        {
            case FailureReason.Failed:
                ShowGenericAlert(TextManager.Translate(kFbLoginFailure));
                break;

            case FailureReason.CancelledByUser:
                break;

            case FailureReason.NoError:
                ShowGenericAlert(TextManager.Translate(kFbNotAvailable));
                break;

            default:
                ShowGenericAlert(TextManager.Translate(kFbLoginFailure));
                break;
        }

        Fail(_info.FailureReason);
    }

    private void Succeed()
    {
        ZENLALIAAnalytics.instance.FacebookConnectSuccess();
        m_isFBConnected = true;

        if(m_onLoginSuccess != null)
        {
            m_onLoginSuccess();
        }

        ActionFactory.CreateHideLoadingGears().Execute();
        DispatchEvent(new AccountLoginSuccess(PrimarySocialConnection.Facebook));
    }

    /// <summary>
    /// Also logs out of the Facebook helper, keeping it in line with the cleared connected flag;
    /// the reason string goes to both analytics and the failure event.
    /// </summary>
    private void Fail(FailureReason _failReason)
    {
        ZENLALIAAnalytics.instance.FacebookConnectFailure(_failReason.ToString());
        ZENLALIAFacebookHelper.Instance.Logout();
        m_isFBConnected = false;

        if(m_onLoginFailure != null)
        {
            m_onLoginFailure();
        }

        ActionFactory.CreateHideLoadingGears().Execute();
        DispatchEvent(new AccountLoginFailure(PrimarySocialConnection.Facebook, _failReason.ToString()));
    }
}
