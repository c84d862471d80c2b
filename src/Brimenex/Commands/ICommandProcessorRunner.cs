/*
 * Contract that runs commands, optionally with a priority, through a processor set beforehand, and
 * exposes a busy flag and a lock object.
 */
using ValleRia.Events;

namespace Brimenex.Commands
{
	public interface ICommandProcessorRunner : IEventReceiver {
		void SetCommandProcessor(ICommandProcessor _processor);
		void RunCommand(BasicCommand _command);
		void RunCommand(BasicCommand _command, int _priority);
		void Destroy();
		bool CurrentlyProcessing { get; }
		object Lock { get; }
	}
}
