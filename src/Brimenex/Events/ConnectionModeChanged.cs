/*
 * Event announcing a connection mode change. It keeps the mode object itself and reads its current
 * mode each time a property is read.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.ConnectionMode;

namespace Brimenex.Events
{
	public class ConnectionModeChanged : Event
	{
		public const string EVENT_ID = "ConnectionModeChanged";
		
		private AbstractConnectionMode m_connectionMode;
		
		public ConnectionModeChanged(AbstractConnectionMode _connectionMode) : base(EVENT_ID)
		{
			m_connectionMode = _connectionMode;
		}
		
		public AbstractConnectionMode.Mode ConnectionMode { get { return m_connectionMode.ConnectionMode; } }
		/// <summary>
		/// Any mode other than Online counts as offline, so IsOffline is just the negation.
		/// </summary>
		public bool IsOnline { get { return m_connectionMode.ConnectionMode == AbstractConnectionMode.Mode.Online; } }
		public bool IsOffline { get { return !IsOnline; } }
		
		public override string ToString()
		{
			return string.Format("[ConnectionModeChanged: ConnectionMode={0}]", ConnectionMode);
		}
	}
}
