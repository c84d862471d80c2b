/*
 * Implements the Facebook wrapper by passing each call to an IFB created on demand by
 * MicrosoftFacebookBridge.FBFactory. No IFB is cached, so every member asks the factory again, and
 * the factory must be assigned first or each member throws NullReferenceException. Init starts
 * initialization only while IsInitialized is false. When the platform reports completion, Init
 * runs the caller's callback and then ActivateApp. Both login methods throw
 * InvalidOperationException until initialization has finished. They then share one Login path that
 * joins the permissions into a single comma-separated string.
 */
using ValleRia.Network;
using ValleRia.Social;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Unity.Social
{
    public class FBWrapperWindows : IFBWrapper
    {
        #region Constructor
        public FBWrapperWindows()
        {

        }
        #endregion
        #region IFBWrapper

        public bool IsInitialized {
            get {
                    IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
                    return fb.IsInitialized;
            }
        }

        public void Init(Action _onInitComplete, string _appID, bool _cookie = true, bool _logging = true, bool _status = true,
                         bool _xfbml = false, bool _frictionlessRequests = true, string _authResponse = null)
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            // If the wrapper is already initialized, Init returns without ever calling
            // _onInitComplete.
            if(!IsInitialized)
            {
                fb.Init(() => 
                {
                    // The caller's callback runs before ActivateApp, so an exception thrown from
                    // it skips activation.
                    _onInitComplete();
                    ActivateApp();
                }, _appID, _cookie, _logging, _status, _xfbml, _frictionlessRequests, _authResponse);
            }
        }

        public void ActivateApp()
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            fb.ActivateApp();
        }

        /// <summary>
        /// Read and publish logins take the same path, and they differ only in the method name used
        /// in the error message.
        /// </summary>
        public void LoginWithReadPermissions(IList<string> _permissions, Action<IFBResultInfo> _callback)
        {
            if(!IsInitialized)
            {
                HandleAppNotInitialized("LogInWithReadPermissions");
                return;
            }

            Login(_permissions, _callback);
        }

        public void LoginWithPublishPermissions(IList<string> _permissions, Action<IFBResultInfo> _callback)
        {
            if(!IsInitialized)
            {
                HandleAppNotInitialized("LogInWithPublishPermissions");
                return;
            }

            Login(_permissions, _callback);
        }

        public void Logout()
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            fb.Logout();
        }

        /// <summary>
        /// Every argument, including the optional properties dictionary and the callback, is passed
        /// to the platform unchanged.
        /// </summary>
        public void Feed(string _toId = "", string _link = "", string _linkName = "", string _linkCaption = "",
                         string _linkDescription = "", string _picture = "", string _mediaSource = "", string _actionName = "",
                         string _actionLink = "", string _reference = "",
                         Dictionary<string, string[]> _properties = null, Action<IFBResultInfo> _callback = null)
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            fb.Feed(_toId, _link, _linkName, _linkCaption, _linkDescription,
                         _picture, _mediaSource, _actionName, _actionLink, _reference, _properties, _callback);
        }

        public void API(string _query, HTTPMethod _method, Action<IFBResultInfo> _callback, IDictionary<string, string> _formData = null)
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            if (_formData == null)
            {
                _formData = new Dictionary<string, string>();
            }
            // The method is sent as its enum name in upper case; for example, a member named Get
            // becomes "GET".
            fb.API(_query, ConvertHTTPMethod(_method), _callback);
        }

        public string AppID
        {
            get
            {
                IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
                return fb.AppID;
            }
        }

        public string UserID
        {
            get
            {
                IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
                return fb.UserID;
            }
        }

        public string GetAccessToken()
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            return fb.AccessToken;
        }

        public DateTime AccessTokenExpiration
        {
            get
            {
                IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
                return fb.AccessTokenExpiration;
            }
        }

        public bool UserIsLoggedIn
        {
            get
            {
                IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
                return fb.UserIsLoggedIn;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Always throws, so it never returns normally to its caller.
        /// </summary>
        private void HandleAppNotInitialized(string _method)
        {
            throw new InvalidOperationException(string.Format("Cannot call {0}. Init() must be called first before accessing any Facebook functionality.", _method));
        }

        private void Login(IList<string> _permissions, Action<IFBResultInfo> _callback)
        {
            IFB fb = MicrosoftFacebookBridge.FBFactory.Create();
            // For example, ["email", "public_profile"] becomes "email,public_profile". A null list
            // throws before the platform is called.
            fb.Login(string.Join(",", _permissions.ToArray()), _callback);
        }

        private string ConvertHTTPMethod(HTTPMethod _method)
        {
            // Invariant upper-casing keeps the method name the same under any culture, including
            // those with special casing rules for 'i'.
            return _method.ToString().ToUpperInvariant();
        }
        #endregion
    }
}
