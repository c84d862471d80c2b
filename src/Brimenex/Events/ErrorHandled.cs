/*
 * Event wrapping a ServerError event, so the original command and server response stay reachable
 * through Error.
 */
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class ErrorHandled: Event
	{
		public const string EVENT_ID = "ErrorHandled";
		
		private ServerError m_error;

		public ErrorHandled(ServerError _error) : base(EVENT_ID)
		{
			m_error = _error;
		}
		
		public ServerError Error { get { return m_error; } }
	}
}
