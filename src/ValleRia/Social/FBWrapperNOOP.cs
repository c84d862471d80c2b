/*
 * IFBWrapper that does nothing: calls return at once, getters return empty strings,
 * DateTime.MinValue or false, and only Init changes state.
 */
using System;
using System.Collections.Generic;
using ValleRia.Network;
using UnityEngine;

namespace ValleRia.Social {
    /**
     * No-Operation FB wrapper.
     * NOTE: this implementation denotes it as "initialized" even when, obviously, internally no init work was
     * performed.
     */
    public class FBWrapperNOOP : IFBWrapper {
        /// <summary>
        /// Init sets this without invoking its completion callback. Under FBHelper, a continuation
        /// handed to the first on-demand init therefore never runs, while later calls see
        /// IsInitialized and run theirs.
        /// </summary>
        private bool m_initialized;

        public FBWrapperNOOP() {}

        #region IFBWrapper Implementation
        public bool IsInitialized { get { return m_initialized; } }
        public void ActivateApp() {}
        /// <summary>
        /// Login calls never invoke their callbacks and UserIsLoggedIn stays false, so FBHelper
        /// login continuations and their results never arrive.
        /// </summary>
        public void LoginWithReadPermissions (IList<string> _permissions, System.Action<IFBResultInfo> _callback) {}
        public void LoginWithPublishPermissions (IList<string> _permissions, System.Action<IFBResultInfo> _callback) {}
        public void Logout() {}
        public void Init (System.Action _onInitComplete, string _appID, bool _cookie = true, bool _logging = true, bool _status = true, bool _xfbml = false, bool _frictionlessRequests = true, string authResponse = null) {
            m_initialized = true;
        }
        /// <summary>
        /// Feed and API also ignore their callbacks.
        /// </summary>
        public void Feed (string _toId = "", string _link = "", string _linkName = "", string _linkCaption = "", string _linkDescription = "", string _picture = "", string _mediaSource = "", string _actionName = "", string _actionLink = "", string _reference = "", Dictionary<string, string[]> _properties = null, System.Action<IFBResultInfo> _callback = null) {}
        public void API (string _query, HTTPMethod _method, System.Action<IFBResultInfo> _callback, IDictionary<string, string> _formData = null) {}
        public string AppID { get { return string.Empty; } }
        public string UserID { get { return string.Empty; } }
        public string GetAccessToken() { return string.Empty; }
        public DateTime AccessTokenExpiration { get { return System.DateTime.MinValue; } }
        public bool UserIsLoggedIn { get { return false ;} }
        #endregion
    }
}
