using System.Collections.Generic;
using System.Linq;

using Brimenex.Events;
using ValleRia.Events;

namespace Brimenex.State
{

	/// <summary>
	/// Provides information about run-time environment variables such as the session id and execution time.
	/// Environment variables are accessible while Lum is initialized. By this time they are loaded first 
	/// from the session information sent with initialization. There may also be variables not contained in the 
	/// initialization which will be read from the last session state.  
	/// </summary>
	public class RuntimeEnvMgr : IRuntimeEnvMgr, IEventReceiver
	{
		/// <summary>
		/// Variables live only in memory and are replaced wholesale by EnvironmentVariablesChange
		/// events.
		/// </summary>
		private Dictionary<string, string> m_vars;

		public RuntimeEnvMgr()
		{
			m_vars = new Dictionary<string, string>();
		}

		public string GetVar(string _varID)
		{
			string value;
			// A missing ID returns null, but a null ID throws from the dictionary.
			if(!m_vars.TryGetValue(_varID, out value))
			{
				return null;
			}
			return value;
		}

		public string GetVar(string _varID, string _fallback)
		{
			string value;
			if(!m_vars.TryGetValue(_varID, out value))
			{
				return _fallback;
			}
			return value;
		}

		public bool HasVar(string _varID)
		{
			return m_vars.ContainsKey(_varID);
		}

		public string[] GetAllVarKeys()
		{
			return m_vars.Keys.ToArray();
		}

		public void AddVar(string _varID, string _value)
		{
			// Add throws if the ID already exists. Use the event path to replace all values.
			m_vars.Add(_varID, _value);
		}

		public void notify(Event _ev)
		{
			if(_ev.type == EnvironmentVariablesChange.EVENT_ID)
			{
				EnvironmentVariablesChange envEvent = _ev as EnvironmentVariablesChange;
				// A change event with null Vars is ignored and keeps the old values. An empty
				// dictionary clears everything.
				if(envEvent.Vars != null)
				{
					m_vars.Clear();
					foreach(KeyValuePair<string, string> kv in envEvent.Vars)
					{
						// A duplicate key in Vars throws partway through, leaving the map partly
						// filled.
						m_vars.Add(kv.Key, kv.Value);
					}
				}
			}
		}
	}
}
