using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Register device command.
    /// Saves a given command so that in can be synchronized at a later time.
    /// </summary>
    /// <remarks>Offline command.</remarks>
	public class SaveForSyncCommand : BasicExecutableCommand 
	{
        public SaveForSyncCommand(BasicCommand _cmd , IEventDispatcher _eventDispatcher) : base(_cmd, _eventDispatcher)
		{}

        public override void Execute()
        {
            // Nothing runs locally; the command is only stored for later sync.
            SaveForSynchronization();
        }
    }//class
}//namespace
