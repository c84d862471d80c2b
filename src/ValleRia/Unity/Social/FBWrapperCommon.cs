/*
 * Implements IFBWrapper on the Facebook.Unity SDK, forwarding each call to the static FB API and
 * wrapping each callback result in an FBResultWrapper. Init must complete before either login
 * method is used, because both throw InvalidOperationException while the SDK reports it is not
 * initialized. Completing Init also activates the app. Graph API calls translate the wrapper's
 * HTTPMethod into the SDK's HttpMethod.
 */
using System.Linq;
using ValleRia.Network;
using ValleRia.Social;

namespace ValleRia.Unity.Social
{
    /// <summary>
    /// Implements IFBWrapper, uses Facebook.Unity to handle FB calls
    /// </summary>
    public class FBWrapperCommon : IFBWrapper
    {
        #region IFBWrapper

        public bool IsInitialized
        {
            get { return Facebook.Unity.FB.IsInitialized; }
        }

        public void Init(System.Action _onInitComplete, string _appID, bool _cookie = true, bool _logging = true, bool _status = true, bool _xfbml = false, bool _frictionlessRequests = true, string _authResponse = null)
        {
            // If the SDK is already initialized, nothing happens and _onInitComplete is not
            // called.
            if (!IsInitialized)
            {
                // The locale is fixed at en_US, and the caller's callback runs before ActivateApp.
                Facebook.Unity.FB.Init(_appID, null, _cookie, _logging, _status,
                                       _xfbml, _frictionlessRequests, _authResponse, "en_US",
                                       null, () =>
                                       {
                                           _onInitComplete();
                                           ActivateApp();
                                       });
            }
        }

        public void ActivateApp()
        {
            Facebook.Unity.FB.ActivateApp();
        }

        public void LoginWithReadPermissions(System.Collections.Generic.IList<string> _permissions, System.Action<IFBResultInfo> _callback)
        {
            if (!IsInitialized)
            {
                // This call throws, so the return is never reached and the callback is not called.
                HandleAppNotInitialized("LogInWithReadPermissions");
                return;
            }

            // Each SDK result is wrapped before it reaches the caller, who then reads success or
            // failure from FailureReason.
            Facebook.Unity.FB.LogInWithReadPermissions(_permissions, (Facebook.Unity.ILoginResult _result) => {
                _callback(ConvertResult(_result));
            });
        }

        public void LoginWithPublishPermissions(System.Collections.Generic.IList<string> _permissions, System.Action<IFBResultInfo> _callback)
        {
            if (!IsInitialized)
            {
                HandleAppNotInitialized("LogInWithPublishPermissions");
                return;
            }

            Facebook.Unity.FB.LogInWithPublishPermissions(_permissions, (Facebook.Unity.ILoginResult _result) => {
                _callback(ConvertResult(_result));
            });
        }

        public void Logout()
        {
            Facebook.Unity.FB.LogOut();
        }

        public void Feed(string _toId = "",
                          string _link = "",
                          string _linkName = "",
                          string _linkCaption = "",
                          string _linkDescription = "",
                          string _picture = "",
                          string _mediaSource = "",
                          string _actionName = "",
                          string _actionLink = "",
                          string _reference = "",
                          System.Collections.Generic.Dictionary<string, string[]> _properties = null,
                          System.Action<IFBResultInfo> _callback = null)
        {
            // A null or empty picture passes null instead of a Uri; a non-empty value must be an
            // absolute URI, or the Uri constructor throws.
            System.Uri picture = string.IsNullOrEmpty(_picture) ? null : new System.Uri(_picture);
            Facebook.Unity.FB.ShareLink(new System.Uri(_link), _linkCaption, _linkDescription, picture, (Facebook.Unity.IShareResult result) => {
                // The callback is optional here, unlike in API.
                if (_callback != null)
                {
                    _callback(ConvertResult(result));
                }
            });
        }

        public void API(string _query, HTTPMethod _method, System.Action<IFBResultInfo> _callback, System.Collections.Generic.IDictionary<string, string> _formData = null)
        {
            if (_formData == null)
            {
                // Null form data is replaced with an empty dictionary, so the ToDictionary copy
                // below always has a source.
                _formData = new System.Collections.Generic.Dictionary<string, string>();
            }
            Facebook.Unity.FB.API(_query, ConvertHTTPMethod(_method), (Facebook.Unity.IGraphResult result) => {
                _callback(ConvertResult(result));
            }, _formData.ToDictionary(item => item.Key, item => item.Value));
        }

        public string AppID
        {
            get { return Facebook.Unity.FB.AppId; }
        }

        public string UserID
        {
            // These token members read the SDK's current access token directly on each access.
            get { return Facebook.Unity.AccessToken.CurrentAccessToken.UserId; }
        }

        public string GetAccessToken()
        {
            return Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
        }

        public System.DateTime AccessTokenExpiration
        {
            get { return Facebook.Unity.AccessToken.CurrentAccessToken.ExpirationTime; }
        }

        public bool UserIsLoggedIn
        {
            get { return Facebook.Unity.FB.IsLoggedIn; }
        }
        #endregion

        #region private

        private void HandleAppNotInitialized(string _method)
        {
            // The message names the calling method, e.g. "Cannot call LogInWithReadPermissions.
            // Init() must be called first...".
            throw new System.InvalidOperationException(string.Format("Cannot call {0}. Init() must be called first before accessing any Facebook functionality.", _method));
        }

        private IFBResultInfo ConvertResult(Facebook.Unity.IResult _result)
        {
            return new FBResultWrapper(_result);
        }

        private Facebook.Unity.HttpMethod ConvertHTTPMethod(HTTPMethod _method)
        {
            // GET, POST and DELETE map one to one; any other value falls back to GET.
            switch (_method)
            {
                case HTTPMethod.GET:
                    return Facebook.Unity.HttpMethod.GET;
                case HTTPMethod.POST:
                    return Facebook.Unity.HttpMethod.POST;
                case HTTPMethod.DELETE:
                    return Facebook.Unity.HttpMethod.DELETE;
            }
            return Facebook.Unity.HttpMethod.GET;
        }

        #endregion
    }
}
