/*
 * Declares a Facebook client like IFBWrapper but with string inputs: Login takes one permissions
 * string, API takes endpoint and method strings with no form data, and the token is a property.
 */
using ValleRia.Social;
using System;
using System.Collections.Generic;

namespace ValleRia.Unity.Social
{
	public interface IFB
	{
		/// <summary>
		/// Init defaults match IFBWrapper.Init: every flag is true except _xfbml, and _authResponse
		/// is null.
		/// </summary>
		void Init(Action _onInitComplete, string _appID, bool _cookie = true, bool _logging = true, bool _status = true, bool _xfbml = false, bool _frictionlessRequests = true, string _authResponse = null);
		void ActivateApp();
		void Login(string _permissions, Action<IFBResultInfo> _callback);
		void Logout();
		void Feed(string _toId = "", string _link = "", string _linkName = "", string _linkCaption = "", string _linkDescription = "", string _picture = "", string _mediaSource = "", string _actionName = "", string _actionLink = "", string _reference = "", Dictionary<string, string[]> _properties = null, Action<IFBResultInfo> _callback = null);
		void API(string _endPoint, string _httpMethod, Action<IFBResultInfo> _callback);
		string AppID {get; }
		string UserID { get; }
		string AccessToken { get; }
		DateTime AccessTokenExpiration { get; }
		bool UserIsLoggedIn { get; }
		bool IsInitialized { get; }
	}
}
