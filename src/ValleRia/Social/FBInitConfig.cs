/*
 * Holds the settings for Facebook initialization in public, writable fields, so they can still be
 * changed after construction.
 */
using System;

namespace ValleRia.Social {
	
	/// <summary>
	/// Container for Facebook initialization params.
	/// </summary>
	public class FBInitConfig {

		public string AppID;
		/// <summary>
		/// The only constructor overwrites these initializers, so its defaults are the ones that
		/// apply; Xfbml becomes false.
		/// </summary>
		public bool Cookie = true;
		public bool Logging = true;
		public bool Status = true;
		public Action OnInitComplete;
		public bool Xfbml;
		public bool FrictionlessRequests = true;
		public string AuthResponse;

		public FBInitConfig(
			string _appID,
			Action _onInitComplete,
			bool _cookie = true,
			bool _logging = true,
			bool _status = true,
			bool _xfbml = false,
			bool _frictionlessRequests = true,
			string _authResponse = null) {
			AppID = _appID;
			OnInitComplete = _onInitComplete;
			Cookie = _cookie;
			Logging = _logging;
			Status = _status;
			Xfbml = _xfbml;
			FrictionlessRequests = _frictionlessRequests;
			AuthResponse = _authResponse;
		}
	}
}
