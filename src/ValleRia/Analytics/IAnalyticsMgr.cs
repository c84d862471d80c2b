using System;
using UnityEngine;
using DeltaDNA;

using ValleRia.Logging;

namespace ValleRia.Analytics {
/// <summary>
/// An interface that defines access to the methods of the analytics managers.
/// </summary>
public interface IAnalyticsMgr {

	/// <summary>
	/// Logs an analytics event.
	/// </summary>
	/// <param name="_id">Event ID.</param>
	void LogEvent(string _id);
	
	/// <summary>
	/// Logs an analytics event.
	/// </summary>
	/// <param name="_id">Event ID.</param>
	/// <param name="_params">Event parameters.</param>
	void LogEvent (string _id, object _params);
	
	
	/// <summary>
	/// Logs an analytics event.
	/// </summary>
	/// <param name="_id">Event ID.</param>
	/// <param name="_key">Event parameter key.</param>
	/// <param name="_value">Event parameters value.</param>
	void LogEvent (string _id, string _key, string _value);

	/// <summary>
	/// Logs an error.
	/// </summary>
	/// <param name="_msg">Error message.</param>
	/// <param name="_exception">Thrown excption.</param>
	void LogError(string _msg, Exception _exception);

	/// <summary>
	/// Gets or sets the app version property.
	/// </summary>
	/// <value>App version.</value>
	string AppVersion { set; }
	
	/// <summary>
	/// Gets or sets the user ID.
	/// </summary>
	/// <value>The user ID.</value>
	string UserID  { set; }
}
}	// ValleRia.Analytics
