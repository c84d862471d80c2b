/*
 * Event wrapping a single command, kept by reference and exposed through the Command property.
 */
using Brimenex.Core;
using ValleRia.Events;
using Brimenex.Commands;

namespace Brimenex.Events
{
	public class SaveForSynchronization : Event
	{
		public const string EVENT_ID = "SaveForSynchronization";

		private BasicCommand m_command;
		
		public SaveForSynchronization(BasicCommand _command) : base(EVENT_ID)
		{
			this.m_command = _command;
		}
		
		public BasicCommand Command { get { return m_command; } }
	}
}
