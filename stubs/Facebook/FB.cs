// Stand-in for the Facebook SDK: initializes, but nobody is ever signed in; logins, shares and Graph calls answer with an error through the callback given.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public static class FB
	{
		private const string NotReachable = "Facebook is not reachable from this machine";

		private static bool isInitialized;
		private static string appId;

		public static bool IsInitialized
		{
			get { return isInitialized; }
		}

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static string AppId
		{
			get { return appId; }
		}

		public static void Init(string appId, string clientToken, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests, string authResponse, string javascriptSDKLocale, HideUnityDelegate onHideUnity, InitDelegate onInitComplete)
		{
			FB.appId = appId;
			isInitialized = true;
			// The stub calls onInitComplete before Init returns, unlike the Facebook SDK, which
			// calls it later once initialization finishes.
			if(onInitComplete != null) { onInitComplete(); }
		}

		public static void ActivateApp()
		{
		}

		/// <summary>
		/// In the stub, every login fails at once with an error result, unlike the Facebook SDK,
		/// which first shows a login dialog.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if(callback != null) { callback(new FailedResult(NotReachable)); }
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if(callback != null) { callback(new FailedResult(NotReachable)); }
		}

		public static void LogOut()
		{
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			if(callback != null) { callback(new FailedResult(NotReachable)); }
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
		{
			if(callback != null) { callback(new FailedResult(NotReachable)); }
		}

		private class FailedResult : ILoginResult, IShareResult, IGraphResult
		{
			public FailedResult(string _error)
			{
				Error = _error;
				RawResult = string.Empty;
			}

			public string Error { get; private set; }
			public string RawResult { get; private set; }
		}
	}
}
