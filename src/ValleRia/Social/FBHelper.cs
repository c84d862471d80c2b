/*
 * Static front over an IFBWrapper for Facebook login, feed posts, API queries and app activation.
 * Init stores the FBInitConfig and creates the wrapper from the given factory. It then runs a
 * ConnectorBasedDualAction on the connection detector, with one branch that initializes the
 * wrapper and one that logs an error. The public calls other than Logout and the properties pass
 * through CheckDoInit, which initializes the wrapper on demand before running their continuation.
 * Calls that need a session then go through CheckLoginAndRunAction for the login prompt and result
 * mapping. Init must run before any other member except the listener methods, which use a
 * dispatcher created with the class.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Network;
using ValleRia.Network.Connectivity;

namespace ValleRia.Social {
    public static class FBHelper {
        #region Fields
        /// <summary>
        /// Read by DoInit on every initialization, including on-demand ones triggered later by
        /// CheckDoInit.
        /// </summary>
        private static FBInitConfig config;
        /// <summary>
        /// Every forwarded call goes to this wrapper; it stays null until Init runs.
        /// </summary>
        private static IFBWrapper impl;
        private static IEventDispatcher dispatcher = new EventDispatcher();
        #endregion
        #region Methods
        public enum PermissionType { Read, Publish };
        #endregion
        #region Initialization
        /// <summary>
        /// Packs the loose options into an FBInitConfig and calls the other overload; omitted
        /// options take the defaults shown.
        /// </summary>
        public static void Init (IBroadcastingDetector _connectionDetector, IFBWrapperFactory _factory, string _appID, Action _onInitComplete, bool _cookie = true, bool _logging = true, bool _status = true, bool _xfbml = false, bool _frictionlessRequests = true, string _authResponse = null) {
            FBInitConfig fbInitConfig = new FBInitConfig(_appID, _onInitComplete, _cookie, _logging, _status, _xfbml, _frictionlessRequests, _authResponse);
            Init(_connectionDetector, _factory, fbInitConfig);
        }
        public static void Init(IBroadcastingDetector _connectionDetector, IFBWrapperFactory _factory, FBInitConfig _config) {
            config = _config;
            // A repeated Init replaces the wrapper, and the new one stays uninitialized until
            // DoInit runs.
            impl = _factory.CreateWrapper();
            CheckInitIfConnected(_connectionDetector);
        }
        private static void CheckInitIfConnected(IBroadcastingDetector _connectionDetector) {
            // The lambda adapts DoInit, which takes an optional callback, to the parameterless
            // action that DelegateAction is given.
            new Actions.ConnectorBasedDualAction(_connectionDetector, new Actions.DelegateAction(() => { DoInit(); }), new Actions.DelegateAction(OnInitFail)).Execute();
        }
        private static void OnInitFail() {
            Logging.Logger.Error("No Internet connection detected, therefore Facebook was not initialized.");
        }
        private static void DoInit(Action _callback = null) {
            // The completion callback runs the configured OnInitComplete before the per-call
            // callback, skipping either one when it is null.
            impl.Init(
                () => {
                    if(config.OnInitComplete != null) { config.OnInitComplete(); }
                    if(_callback != null) { _callback(); }
                },
                config.AppID,
                config.Cookie,
                config.Logging,
                config.Status,
                config.Xfbml,
                config.FrictionlessRequests,
                config.AuthResponse
            );
        }
        // Check whether FB.init has been called or, otherwise, init before invoking any other of our Actions
        private static void CheckDoInit(Action _callback = null) {
            // An initialized wrapper runs the callback at once; otherwise the callback is handed
            // to DoInit and runs from the wrapper's init completion.
            if(impl.IsInitialized) {
                if(_callback != null) { _callback(); }
            } else {
                DoInit(_callback);
            }
        }
        #endregion
        #region Wrapper Methods
        public static void LoginWithReadPermissions (IList<string> _permissions, Action<IFBResultInfo> _callback) {
            CheckDoInit(() => {
                // If a user is already logged in, nothing runs and _callback is never invoked;
                // otherwise _callback receives both success and failure results.
                if (!impl.UserIsLoggedIn) { CheckLoginAndRunAction(PermissionType.Read, _permissions, _callback, _callback); }
            });
        }
        public static void LoginWithPublishPermissions (IList<string> _permissions, Action<IFBResultInfo> _callback) {
            CheckDoInit(() => {
                if (!impl.UserIsLoggedIn) { CheckLoginAndRunAction(PermissionType.Publish, _permissions, _callback, _callback); }
            });
        }

        public static void ActivateApp () {
            CheckDoInit(() => {
                // Requests public_profile through the publish login path. Activation happens only
                // after a successful login, and failures are dropped because the failure handler
                // is null.
                PermissionType type = PermissionType.Publish;
                List<string> perms = new List<string>();
                perms.Add("public_profile");
                CheckLoginAndRunAction(type, perms, (_info) => { impl.ActivateApp(); }, null);
            });
        }

        public static void Feed (string _toId = "", string _link = "", string _linkName = "", string _linkCaption = "", string _linkDescription = "", string _picture = "", string _mediaSource = "", string _actionName = "", string _actionLink = "", string _reference = "", Dictionary<string, string[]> _properties = null, Action<IFBResultInfo> _callback = null) {
            // The feed values are packed once, up front, and published by the continuation after
            // init and login.
            FBFeedParams feedParams = FBFeedParams.Create(_toId, _link, _linkName, _linkCaption, _linkDescription, _picture, _mediaSource, _actionName, _actionLink, _reference, _properties, _callback);
            CheckDoInit(() => {
                // _callback is the login failure handler and is also given to FBFeedParams.Create,
                // whose Callback PublishToFeed forwards to the wrapper.
                CheckLoginAndRunAction(PermissionType.Publish, new List<string>{"publish_actions"}, (_info) => { PublishToFeed(feedParams); }, _callback);
            });
        }

        public static void API (string _query, HTTPMethod _method, Action<IFBResultInfo> _callback, IDictionary<string, string> _formData = null) {
            CheckDoInit(() => {
                // There is no login check here: the query is forwarded as soon as the wrapper is
                // initialized.
                impl.API(_query, _method, _callback, _formData);
            });
        }

        public static void Logout () {
            // Bypasses CheckDoInit, so it calls the wrapper whatever its init state.
            impl.Logout();
        }
        #endregion
        #region Properties
        public static string AppID {
            get { return impl.AppID; }
        }
        public static string UserID {
            get { return impl.UserID; }
        }
        public static string AccessToken {
            get { return impl.GetAccessToken(); }
        }
        public static DateTime AccessTokenExpiration {
            get { return impl.AccessTokenExpiration; }
        }
        public static bool UserIsLoggedIn {
            get { return impl.UserIsLoggedIn; }
        }
        #endregion
        #region Private Methods
        private static void PublishToFeed(FBFeedParams _params) {
             impl.Feed(
                _params.ToID,
                _params.Link,
                _params.LinkName,
                _params.LinkCaption,
                _params.LinkDescription,
                _params.Picture,
                _params.MediaSource,
                _params.ActionName,
                _params.ActionLink,
                _params.Reference,
                _params.Properties,
                _params.Callback);
        }

        /**
         * If the user is already logged in, run the success action.
         * If not, we want to prompt for login with the given permissions
         * If that prompt is not successful, invoke FAIL
         */
        private static void CheckLoginAndRunAction(PermissionType _permissionType, IList<string> _permissions, Action<IFBResultInfo> _onLoginSuccess, Action<IFBResultInfo> _onLoginFailure) {
            if(impl.UserIsLoggedIn) {
                // If the user is already logged in, the success action gets a synthetic result
                // with empty strings and FailureReason.NoError.
                _onLoginSuccess(new FBResultInfo(string.Empty, string.Empty, FailureReason.NoError));
            } else {
                Action<IFBResultInfo> callbackWrapper = (_info) => {
                    // -1 is also an "error" from the Unity FB plugin that we want to gracefully handle
                    if(string.IsNullOrEmpty(_info.Error) || _info.Error == "-1") {
                        if(FBHelper.UserIsLoggedIn) {
                            // Couldn't really find a better way of knowing what exactly the permission state is...
                            // So this will do...
                            _onLoginSuccess(_info);
                        } else {
                            // So user denied permissions. Regardless of reason, we invoke onLoginFailure
                            if(_onLoginFailure != null) {
                                _info.FailureReason = FailureReason.CancelledByUser;
                                _onLoginFailure(_info);
                            }
                        }
                    } else {
                        // Any other error text marks the result Failed; when the failure handler
                        // is null, as in ActivateApp, the result is dropped.
                        if(_onLoginFailure != null) {
                            // Login failed. Regardless of reason, we invoke onLoginFailure
                            _info.FailureReason = FailureReason.Failed;
                            _onLoginFailure(_info);
                        }
                    }
                };
                // Permission types are enum values and considered ordinal, such that read is lower than publish
                if(_permissionType == PermissionType.Read) { impl.LoginWithReadPermissions(_permissions, callbackWrapper);
                } else { impl.LoginWithPublishPermissions(_permissions, callbackWrapper); }
            }
        }
        #endregion
        #region IEventDispatcher Implementation
        /// <summary>
        /// All listener methods forward to one static dispatcher, so every caller shares a single
        /// set of listeners.
        /// </summary>
        public static void AddListener(IEventReceiver _listener, int _priority) {
            dispatcher.AddListener(_listener, _priority);
        }
        public static void AddListener(IEventReceiver _listener) {
            dispatcher.AddListener(_listener);
        }
        public static void RemoveListener(IEventReceiver _listener) {
            dispatcher.RemoveListener(_listener);
        }
        public static bool HasListener(IEventReceiver _listener) {
            return dispatcher.HasListener(_listener);
        }
        public static void DispatchEvent(Event _event) {
            dispatcher.DispatchEvent(_event);
        }
        #endregion
    }
}
