/*
 * Declares a Facebook wrapper covering setup, read and publish logins, logout, feed posts, API
 * queries and session state; results come back through Action<IFBResultInfo> callbacks.
 */
using System;
using System.Collections.Generic;
using ValleRia.Network;

namespace ValleRia.Social
{
	public interface IFBWrapper
	{
		bool IsInitialized { get; }
		void ActivateApp();
		void LoginWithReadPermissions( IList<string> _permissions, Action<IFBResultInfo> _callback );
		void LoginWithPublishPermissions( IList<string> _permissions, Action<IFBResultInfo> _callback );
		void Logout();
		/// <summary>
		/// Only the completion callback and app ID are required; every flag defaults to true except
		/// _xfbml, and _authResponse defaults to null.
		/// </summary>
		void Init( Action _onInitComplete, string _appID, bool _cookie=true, bool _logging=true, bool _status=true, bool _xfbml=false, bool _frictionlessRequests=true, string _authResponse=null);
		/// <summary>
		/// Every Feed argument is optional: strings default to empty and the properties and
		/// callback to null.
		/// </summary>
		void Feed ( string _toId = "", string _link = "", string _linkName = "", string _linkCaption = "", string _linkDescription = "", string _picture = "", string _mediaSource = "", string _actionName = "", string _actionLink = "", string _reference = "", Dictionary<string,string[]> _properties = null, Action<IFBResultInfo> _callback = null);
		void API (string _query, HTTPMethod _method, Action<IFBResultInfo> _callback, IDictionary<string, string> _formData = null);
		string AppID { get; }
		string UserID { get; }
		string GetAccessToken();
		DateTime AccessTokenExpiration { get; }
		bool UserIsLoggedIn { get; }
	}
}
