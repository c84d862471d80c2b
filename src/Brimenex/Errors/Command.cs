using ValleRia.Events;
using Brimenex.Commands;

namespace Brimenex.Errors
{
	/// <summary>
	/// Asks the Luminus instance to run a command again, with the given queue priority (error handlers
	/// dispatch it to repeat the command that failed).
	/// </summary>
	public class Command : Event
	{
		public const string EVENT_ID = "Command";

		private BasicCommand m_command;
		private int m_priority;

		public Command(BasicCommand _command, int _priority) : base(EVENT_ID)
		{
			m_command = _command;
			m_priority = _priority;
		}

		public BasicCommand BasicCommand { get { return m_command; } }
		public int Priority { get { return m_priority; } }
	}
}
