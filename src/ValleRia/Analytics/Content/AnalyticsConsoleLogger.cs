/*
 * Analytics manager that writes events to an ILogger at a chosen level instead of sending them to
 * a service. Parameterless events are logged with an empty dictionary, parameter objects are first
 * turned into a string-to-object dictionary, and errors become an event under ErrorKey with
 * message and exception-type entries. The version and user ID setters are ignored.
 */
using System;
using System.Collections.Generic;

using ValleRia.Logging;
using ValleRia.Collections;

namespace ValleRia.Analytics.Content
{
	/// <summary>
	/// Mission: Logs analytics events into the native console
	/// Responsibilities: conver events that satisfy filter conditions, and log analytics events into the console using 
	/// the same console as the rest of the system
	/// Collaborations: None.
	/// </summary>
	public class AnalyticsConsoleLogger : AbstractAnalyticsMgr 
	{
		// members
		ILogger m_logger;
		LogLevel m_logLevel;

		// Constructor
		public AnalyticsConsoleLogger( ILogger _logger, LogLevel _level = LogLevel.Debug ) : base( "console_logger" )
		{
			m_logger = _logger;
			m_logLevel = _level;
		}

		// Protected, implementing AbstractAnalyticsMgr

		protected override void LogAnalyticsEvent ( string _id )
		{
			// Goes through the params overload so every event prints in one format, here with an
			// empty parameter list.
			LogAnalyticsEvent ( _id, new Dictionary<String, object>() );
		}

		protected override void LogAnalyticsEvent ( string _id, object _params )
		{
			IDictionary<string, object> paramsObj = ToObjectDic ( _params );

			// Only the two dictionary shapes ToObjectDic knows are printed; anything else,
			// including null, is logged as an error along with the raw object.
			if ( paramsObj != null ) {
				m_logger.Log ( m_logLevel, "<color=#dddddd>Analytics log event: </color><b><color=#B8D42E>[" + _id + "]</color></b>, params: <b><color=#ffffff>" + paramsObj.Dump( key => key.Key ) + "</color></b>" );
			}
			else {
				m_logger.Error ( "Event params are of invalid format. Cannot log analytics event info in the console: " + _id  + " --> "+ _params );
			}

		}

		private IDictionary<String,Object> ToObjectDic( System.Object _dic )
		{
			// A string-to-object dictionary is returned as is; a string-to-string one cannot be
			// cast to it, so it is copied key by key into a new dictionary.
			if ( _dic is IDictionary<String, Object> ) {
				return _dic as IDictionary<String, Object>;
			}
			if ( _dic is IDictionary<String, String> ) {
				IDictionary<String, String> dicStr = _dic as IDictionary<String, String>; 
				IDictionary<String, Object> dicObj = new Dictionary<String, Object>();

				foreach ( var pair in dicStr ) {
					dicObj [ pair.Key ] = pair.Value;
				}

				return dicObj;
			}

			return null;
		}

		protected override void LogAnalyticsEvent ( string _id, string _key, string _value )
		{
			// Key-value events skip the dictionary conversion and print the pair directly.
			m_logger.Log ( m_logLevel, "<color=#12ff12ff>Analytics LogEvent: <color=#ffffffff>" + _id +", </color> <color=#ffaaffff>" + _key + " --> " + _value + "</color></color>" );
		}

		protected override void LogAnalyticsError ( string _msg, Exception _exception )
		{
			// A null exception drops the whole error, message included.
			if ( _exception == null ) {
				return;
			}

			// The message entry puts the text and the full exception string on separate lines; the
			// exception entry holds only the full type name.
			var parameters = new Dictionary<string, string> (){
				{ "message", _msg + "\n" + _exception.ToString() },
				{ "exception", _exception.GetType().ToString() }
			};
				
			// Logged through the string-to-string branch of ToObjectDic.
			LogAnalyticsEvent ( ErrorKey, parameters );
		}

		public override String AppVersion
		{
			set { /* do nothin */ }
		}

		public override String UserID
		{
			set { /* do nothin */ }
		}
	}
}
