using ValleRia.Analytics.Filters;
using ValleRia.Collections;
using ValleRia.Logging;
using System;
using System.Collections.Generic;

namespace ValleRia.Analytics
{
	///<summary>
	///<para>Mission: Abstracts away making API calls to analytics systems that logs all game session events / errors.</para>
	///<para>Responsibilities: Wrap API calls of analytics SDKs.</para>
	///<para>Collaborations: IEventFilters to select which events to log.</para>
	///</summary>
	public abstract class AbstractAnalyticsMgr : IAnalyticsServiceMgr
	{
		// public constants
		public const String ErrorKey = "sw_error_exception";

		// members
		private string m_serviceID; // the ID of the serviec that this Manager is responsible for
		private IEventFilter m_eventFilter;

		// constructor
		public AbstractAnalyticsMgr( String _serviceID )
		{
			m_serviceID = _serviceID;
			// Every event passes until another filter is set. Setting a null filter makes
			// AllowEvent throw.
			EventFilter = new AllowAll(); // default behaviour
		}

		// Abstract IAnalyticsMgr
		public abstract String AppVersion{ set; }
		public abstract String UserID{ set; }

		// Accessors
		public IEventFilter EventFilter
		{
			set { m_eventFilter = value; }
		}
			
		/// <summary>
		/// Returns the name of the analytics service this manager is responsible for
		/// </summary>
		/// <returns>The manager ID.</returns>
		public string GetManagerID()
		{
			return m_serviceID;
		}

		/// <summary>
		/// The filter sees the parameters too, so a filter can judge an event by its content.
		/// </summary>
		public bool AllowEvent ( string _eventID, object _params )
		{
			return m_eventFilter.AllowEvent ( _eventID, _params );
		}

		// subclasses implement the more specialized abstract methods, which these call.
		public void LogEvent( string _id )
		{
			// The parameterless form passes null parameters to the filter.
			if ( AllowEvent ( _id, null ) ) {
				try {
					LogAnalyticsEvent ( _id );
					// The console line is written only after the service call returns without an
					// exception.
					LogToConsole ( _id );
				}
				catch ( Exception e ) {
					Logger.Error ( "Exception when logging event: " + _id + " in " + GetManagerID() + " -> "+ e );
				}
			}
		}

		public void LogEvent( string _id, object _params )
		{
			if ( AllowEvent ( _id, _params ) ) {
				try {
					LogAnalyticsEvent ( _id, _params );
					LogToConsole ( _id );
				}
				catch ( Exception e ) {
					Logger.Error ( "Exception when logging event: " + _id  + " in " + GetManagerID() + " -> "+ e );
				}
			}
		}

		public void LogEvent( string _id, string _key, string _value )
		{
			// Wrapped as a dictionary so the filter sees the same shape as other parameter events.
			// A null key throws here, outside the try.
			IDictionary<string,string> dicWrapper = new Dictionary<string, string> () {
				{ _key, _value }
			};

			if ( AllowEvent ( _id, dicWrapper ) ) {
				try {
					LogAnalyticsEvent ( _id, _key, _value );
					LogToConsole ( _id );
				}
				catch ( Exception e ) {
					Logger.Error ( "Exception when logging event: " + _id  + " in " + GetManagerID() + " -> "+ e );
				}
			}
		}

		public void LogError ( string _msg, Exception _exception )
		{
			// Errors skip the filter and the try/catch, so an exception thrown by a subclass
			// reaches the caller.
			LogAnalyticsError ( _msg, _exception );
		}

		// Utility
		private void LogToConsole ( string _id )
		{
			Logger.Debug ( "<color=#525377>Analytics event <b>" + _id + "</b> logged by: <color=#8081A0>" + GetManagerID() + "</color></color>" );
		}

		// Abstract methdos, subclasses need to implement these, since it must predictably log the events its responsible for, taking into account the specifics of its analytics system.
		protected abstract void LogAnalyticsEvent( string _id );

		protected abstract void LogAnalyticsEvent( string _id, System.Object _params );

		protected abstract void LogAnalyticsEvent( string _id, string _key, string _value );

		protected abstract void LogAnalyticsError( string _msg, Exception _exception );
	}
}
