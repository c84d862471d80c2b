/*
 * Event carrying a name-to-value map of environment variables. The dictionary is stored by
 * reference, so later changes to the caller's map show through Vars.
 */
using System.Collections.Generic;
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Transactions;
using Brimenex.GameMetrics;
using Brimenex.Authentication;
using Brimenex.Commands;
using Brimenex.Servercomm;
using Brimenex.ConnectionMode;

namespace Brimenex.Events
{
	public class EnvironmentVariablesChange : Event
	{
		public const string EVENT_ID = "EnvironmentVariablesChange";

		private IDictionary<string, string> m_vars;

		public EnvironmentVariablesChange(IDictionary<string, string> _vars) : base(EVENT_ID)
		{
			m_vars = _vars;
		}
		
		public IDictionary<string, string> Vars { get { return m_vars; } }
	}
}
