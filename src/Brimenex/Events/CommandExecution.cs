/*
 * Event marking that a batch of commands has started or finished. It holds a status and an
 * optional command collection, which the one-argument constructor leaves null.
 */
using System.Linq;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Commands;
using ValleRia.Events;
using ValleRia.Collections;

namespace Brimenex.Events
{
	public class CommandExecution : Event
	{
		public enum Status
		{
			Started,
			Finished,
		}
		
		public const string EVENT_ID = "CommandExecution";

		private Status m_status;
		private ICollection<BasicCommand> m_commands;
		
		public CommandExecution(Status _status) : this(_status, null) {}
		
		public CommandExecution(Status _status, ICollection<BasicCommand> _commands) : base(EVENT_ID)
		{
			m_status = _status;
			m_commands = _commands;
		}
		
		public Status CommandStatus { get { return m_status; } }
		public ICollection<BasicCommand> Commands { get { return m_commands; } }
		
		public override string ToString()
		{
			// A null collection prints as an empty string. Otherwise the commands are copied to a
			// list and formatted by Dump with a null argument.
			return string.Format("[CommandExecution: CommandStatus={0}, Commands={1}]", CommandStatus,
				(Commands != null) ? Commands.ToList().Dump(null) : string.Empty);
		}
	}
}
