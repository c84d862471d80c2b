/*
 * Contract for a command handler that also receives events through IEventReceiver.
 */
using ValleRia.Events;

namespace Brimenex.Commands
{
	public interface ICommandProcessor : IEventReceiver {
		void ProcessCommand(BasicCommand _command);
	}
}
