/*
 * Fans analytics calls out to every manager held by the Supervisor base: the version and user ID
 * setters and each log call loop over AllItems in turn. Each log call wraps its whole loop in one
 * try block, so an exception escaping one manager skips the managers after it for that call and is
 * reported through Logger.Error instead of reaching the caller.
 */
using System;
using ValleRia.Collections;
using ValleRia.Logging;

namespace ValleRia.Analytics
{
	public class AppAnalytics : Supervisor < AbstractAnalyticsMgr >, IAnalyticsMgr
	{
		// Constructor
		public AppAnalytics()
		{ /* do nothing particular */ }

		// IAnalyticsMgr implementation
		public String AppVersion
		{
			// The setters have no try block, so an exception from a manager's setter reaches the
			// caller.
			set { 
				foreach ( var mgr in AllItems ) {
					mgr.AppVersion = value;
				}
			}
		}

		public String UserID {
			set {
				foreach ( var mgr in AllItems ) {
					mgr.UserID = value;
				}
			}
		}

		public void LogEvent(string _id)
		{
			try {
				foreach ( var mgr in AllItems ) {
					mgr.LogEvent ( _id );
				}
			}
			catch ( Exception e ) {
				Logger.Error ( "Analytics exception: " + e );
			}
		}

		public void LogEvent(string _id, object _params)
		{
			try {
				foreach ( var mgr in AllItems ) {
					mgr.LogEvent ( _id, _params );
				}
			}
			catch ( Exception e ) {
				Logger.Error ( "Analytics exception: " + e );
			}
		}

		public void LogEvent(string _id, string _key, string _value)
		{
			try {
				foreach ( var mgr in AllItems ) {
					mgr.LogEvent ( _id, _key, _value );
				}
			}
			catch ( Exception e ) {
				Logger.Error ( "Analytics exception: " + e );
			}
		}

		public void LogError ( String _msg, Exception _exception )
		{
			// Unlike the manager's LogEvent, its LogError has no catch of its own, so this block
			// is the only one that stops a failing error log.
			try {
				foreach ( var mgr in AllItems ) {
					mgr.LogError ( _msg, _exception );
				}
			}
			catch ( Exception e ) {
				Logger.Error ( "Analytics exception: " + e );
			}
		}
	}
}
