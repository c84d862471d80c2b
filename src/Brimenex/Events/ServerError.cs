/*
 * Event pairing the command that was sent with the server response it got, so handlers can inspect
 * both. ToString prints each through its own ToString.
 */
using Brimenex.Commands;
using Brimenex.Servercomm;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class ServerError : Event
	{
		public const string EVENT_ID = "ServerError";

		private BasicCommand m_command;
		private ServerResponseBasic m_serverResponse;

		public ServerError(BasicCommand _command, ServerResponseBasic _response) : base(EVENT_ID)
		{
			m_command = _command;
			m_serverResponse = _response;
		}

		public BasicCommand BasicCommand { get { return m_command; } }
		public ServerResponseBasic ServerResponse { get { return m_serverResponse; } }

		public override string ToString()
		{
			return string.Format("[ServerError: BasicCommand={0}, ServerResponse={1}]", BasicCommand, ServerResponse);
		}
	}
}
